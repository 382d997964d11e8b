/*
 * Shortens a full path for display to its last two segments plus as many earlier ones as fit in 24
 * characters, prefixing "..." when any were left out; on an exception it logs through ErrHnd.FAIL
 * and returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvinia.Resources;
using RX = Telvinia.Resources.RxCol;
using S = Telvinia.Resources.S;

namespace Telvinia.Component
{
public static class PathTrimmer
{
        public const int minSegs = 2;
        public const int maxLetter = 24;

		public static string Trim(FileSystemInfo fsi)
        {
            return Trim(fsi.FullName);
        }
        
        public static string Trim(string fn)
        {
            try
            {
                var sa_in = fn.Split(Telvinia.Resources.S.PATH.bsa, StringSplitOptions.RemoveEmptyEntries).ToList();

				var i = 0;
                var ANS = new List<string>();
                while (i < sa_in.Count && i < minSegs) // minimum 2 Segs
                    ANS.Insert(0, sa_in[sa_in.Count - 1 - i++]);
                
                // Each kept segment counts with one separator, plus three for "...": in
                // C:\Users\abc\Documents\file.txt the last two count 10 + 9 = 19, and abc would
                // give 4 + 19 + 3 = 26 > 24, so the result is ...\Documents\file.txt.
                var len = 0; foreach (var s in ANS) len = len + s.Length + "\\".Length;
                // minimum 2 Segs, then fill up to maxLetter chars
                
                while ( i < sa_in.Count && sa_in[sa_in.Count - 1 - i].Length + "\\".Length +
                    len + "...".Length <= maxLetter)
                    {
                        ANS.Insert(0, sa_in[sa_in.Count - 1 - i++]);
                        len = len + ANS[0].Length + "\\".Length;
                    }
                if (i < sa_in.Count) ANS.Insert(0, "...");
                    
                return string.Join("\\", ANS.ToArray());
            }
            catch (Exception eE)
            {
                ErrHnd.FAIL(eE);
                return null;
            }
        }

}
}
