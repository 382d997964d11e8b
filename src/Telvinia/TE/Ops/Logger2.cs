/*
 * Writes log lines to the console and to a log file through the LoggerIF methods. Each line gets a
 * timestamp, the level padded to nine characters, and one tab per indent step. The console side is
 * skipped entirely when silent. The file side writes only once setFile has named a file, and each
 * call appends through File.AppendAllText, which opens and closes the file every time. Progress
 * and step messages go to the console only; logBoth sends a message to both. logProgDone reports
 * the Timer2 elapsed time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telvinia.Component;

namespace Telvinia.TE.Ops
{
    /// <summary>
    /// the log of a command line run (CACmd): local is the console, remote the log file given with -logs (setFile),
    /// both is both; silent (a run from the program's menu) writes nothing to the console
    /// </summary>
    public class Logger2 : LoggerIF
    {
        readonly Timer2 timer;
        readonly bool silent;

        public Logger2(Timer2 timer, bool silent = false)
        {
            this.timer = timer;
            this.silent = silent;
        }

        /// <summary>
        /// A fixed level; nothing in this class compares against it.
        /// </summary>
        public LogLvl level { get; } = LogLvl.Method;
        public string file { get; private set; }

        public void setFile(string fn)
        {
            file = fn;
        }

        static string line(string s, LogLvl ll, int i)
        {
            // For example, s "42" with level Verbose and i 1 gives the local time, "Verbose"
            // padded to nine characters, one tab, then "42".
            return $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {ll,-9} {new string('\t', i)}{s}";
        }

        #region local / remote / both
        public void logLocal(string s, LogLvl ll, int i, bool b)
        {
            if (silent)
            {
                return;
            }
            // b decides whether a newline ends the line. With false, the next call continues on
            // the same console line.
            if (b)
            {
                Console.WriteLine(line(s, ll, i));
            }
            else
            {
                Console.Write(line(s, ll, i));
            }
        }
        public void logRemote(string msg, LogLvl ll, int tabsI, bool addNL)
        {
            // Before setFile, or after setFile(null), remote logging does nothing. AppendAllText
            // creates the file if it is missing, and addNL plays the role that b plays on the
            // console.
            if (file != null)
            {
                File.AppendAllText(file, line(msg, ll, tabsI) + (addNL ? Environment.NewLine : ""));
            }
        }
        public void logBoth(string s, LogLvl ll, int i, bool b)
        {
            // silent suppresses only this console half; the file still gets the message.
            logLocal(s, ll, i, b);
            logRemote(s, ll, i, b);
        }
        public void logLocal(Exception x)
        {
            // ToString carries the type, message, inner exceptions and stack trace, logged at
            // level Exception with no indent.
            logLocal(x.ToString(), LogLvl.Exception, 0, true);
        }
        public void logRemote(Exception x)
        {
            logRemote(x.ToString(), LogLvl.Exception, 0, true);
        }
        public void logBoth(Exception x)
        {
            logLocal(x);
            logRemote(x);
        }
        #endregion

        #region progress (every 10th, 100th, 1000th item)
        public void logProgSlow(int i)
        {
            // 0 also passes the test. For example, 0, 10 and 20 print, while 15 does not.
            if (i % 10 == 0)
            {
                logLocal(i.ToString(), LogLvl.Verbose, 1, true);
            }
        }
        public void logProgMed(int i)
        {
            if (i % 100 == 0)
            {
                logLocal(i.ToString(), LogLvl.Verbose, 1, true);
            }
        }
        /// <summary>
        /// Same pattern for every 1000th item. All three progress methods print at indent 1 and
        /// level Verbose, on the console only.
        /// </summary>
        public void logProgFast(int i)
        {
            if (i % 1000 == 0)
            {
                logLocal(i.ToString(), LogLvl.Verbose, 1, true);
            }
        }
        public void logProgDone()
        {
            // Elapsed keeps growing until Timer2.stop is called, and reads zero if the timer was
            // never started.
            logLocal($"fertig ({timer.Elapsed})", LogLvl.Method, 1, true);
        }
        #endregion

        #region steps
        public void logLocalParaRaw(string[] args)
        {
            logLocal($"Aufruf: {string.Join(" ", args)}", LogLvl.Method, 0, true);
        }
        /// <summary>
        /// Each matched pair gets its own line, indented one step, as "-key value".
        /// </summary>
        public void logLocalParaMatched(Dictionary<string, string> cmds)
        {
            logLocal("erkannte Paare:", LogLvl.Method, 0, true);
            foreach (var kv in cmds)
            {
                logLocal($"-{kv.Key} {kv.Value}", LogLvl.Method, 1, true);
            }
        }
        public void logFindActions()
        {
            logLocal("suche Befehle", LogLvl.Method, 0, true);
        }
        public void logRemData(string fn)
        {
            logLocal($"entferne {fn}", LogLvl.Method, 0, true);
        }
        public void logReadData(string fn)
        {
            logLocal($"lese {fn}", LogLvl.Method, 0, true);
        }
        public void logProcData()
        {
            logLocal("verarbeite Daten", LogLvl.Method, 0, true);
        }
        public void logWritData(string fn)
        {
            logLocal($"schreibe {fn}", LogLvl.Method, 0, true);
        }
        #endregion
    }
}
