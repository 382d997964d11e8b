/*
 * Turns a list of command-line words into an Args, finds the executor registered under the first
 * word, validates the arguments with that executor's rules and runs the action it builds. A word
 * that starts with '-' is a key, and a plain word that directly follows a key is that key's value.
 * A key followed by another key, or by the end of the list, becomes a flag with no value.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Telvinia.Data.Base
{
    public class CLIDispatcher
    {
        public static readonly CLIDispatcher I = new CLIDispatcher();

        public void Full(List<string> args)
        {
            Args a = this.ArrToArgs(args);
            CmdExecutorIF cmdex = JobDispatcher.I[a.first];
            if(!cmdex.av.Validate(a))
                throw new Exception($"args not valid {string.Concat(args)}");
            // ArgsToAct only builds the action; the trailing () runs it at once.
            cmdex.ArgsToAct(a)();
        }

        public Args ArrToArgs(List<string> args)
        {
            bool isYForOption = false;
            string oldYOption = null;

            // An empty list throws here, and the caller's own list loses its first word on the
            // next line.
            Args a = new Args(args.First());
            args.RemoveAt(0);
            foreach(string str in args)
            {
                // An empty word throws here, because str[0] is out of range.
                bool isParam = str[0] == '-';
                if(!isParam)
                {
                    // Example: convert -Format csv -x gives ValYs format=csv and ValNo x; a plain
                    // word that follows no key throws.
                    if(isYForOption) a.ValYs.Add(oldYOption.Substring(startIndex: 1).ToLower(), str);
                    else throw new System.Exception("stand alone params not allowed");
                }
                else if(isYForOption) a.ValNo.Add(oldYOption.Substring(startIndex: 1).ToLower());
                oldYOption = isParam ? str : null;
                isYForOption = isParam;
            }

            if(isYForOption) a.ValNo.Add(oldYOption.Substring(startIndex: 1).ToLower());
            return a;
        }
    }
}
