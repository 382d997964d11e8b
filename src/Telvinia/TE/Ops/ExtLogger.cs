/*
 * Extension helpers on LoggerIF. Two of them pass true as the final argument of the logger's own
 * methods. The other two write the recognised commands and parameters to the local log, with a
 * heading at indent 0 and one line per item at indent 1.
 */
using Telvinia.Component;

namespace Telvinia.TE.Ops
{
    public static class ExtLogger
    {
        public static void logLocal(this LoggerIF logger, string s, LogLvl ll, int i)
        {
            logger.logLocal(s, ll, i, true);
        }
        public static void logBoth(this LoggerIF logger, string s, LogLvl ll = LogLvl.Info, int i = 0)
        {
            logger.logBoth(s, ll, i, true);
        }
        public static void logLocalActions(this LoggerIF logger, ShellParas paras)
        {
            logger.logLocal($"erkannte Befehle:", LogLvl.Method, 0);
            // Each command name gets its own line, prefixed with "-".
            paras.actions.ForEach(p=> 
            {
                logger.logLocal($"-{p}",LogLvl.Method,1);
            });
        }
        public static void logLocalParas(this LoggerIF logger, ShellParas paras)
        {
            logger.logLocal($"erkannte Parameter:", LogLvl.Method, 0);
            logger.logLocal($"servername :{paras.ServerPort.Server}", LogLvl.Method, 1);
            logger.logLocal($"serverport :{paras.ServerPort.Port}", LogLvl.Method, 1);
            logger.logLocal($"dbname \t:{paras.dbname}", LogLvl.Method, 1);
            logger.logLocal($"file\t\t:{paras.file}", LogLvl.Method, 1);
            logger.logLocal($"credsDB\t:{paras.credsDB}", LogLvl.Method, 1);
            logger.logLocal($"masquse\t:{paras.masquser}", LogLvl.Method, 1);
            logger.logLocal($"tgt\t\t:{paras.tgt}", LogLvl.Method, 1);
            logger.logLocal($"src\t\t:{paras.src}", LogLvl.Method, 1);
            logger.logLocal($"logs\t\t:{paras.logs}", LogLvl.Method, 1);
        }
    }
}
