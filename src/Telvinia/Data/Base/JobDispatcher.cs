/*
 * Maps command names to their executors; the convert executor, under its Name, is the only one
 * this class registers. Looking up an unknown command throws KeyNotFoundException, which
 * CLIDispatcher.Full does not catch.
 */
using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class JobDispatcher
    {
        public static readonly JobDispatcher I = new JobDispatcher();
        
        readonly SortedDictionary<string, CmdExecutorIF> cmdToDispathcer;

        void addCmdEx(CmdExecutorIF cmdex)
        {
            this.cmdToDispathcer.Add(cmdex.Name, cmdex);
        }

        public CmdExecutorIF this[string name] => this.cmdToDispathcer[name];

        JobDispatcher()
        {
            this.cmdToDispathcer = new SortedDictionary<string, CmdExecutorIF>();
            this.addCmdEx(CmdExecutorCv.I);
        }
    }
}
