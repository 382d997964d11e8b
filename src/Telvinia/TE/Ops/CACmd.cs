/*
 * Command-line entry point. It sets up the timer and logger, parses the arguments into parameters,
 * optionally redirects logging to a file, then creates the listed actions and runs them one after
 * another. In caught mode, exceptions become return codes: 0 for success, -4 for argument errors,
 * -2 for an unreachable server, -3 for a wrapped failure and -1 for anything else. The first
 * failing action stops the rest.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.TE.Ops
{
    public class CACmd
    {
        public LoggerIF l { get; private set; }
        public Timer2 timer { get; private set; }
        public ShellParas paras { get; private set; }
        /// <summary>
        /// Its default for uncaught is true, unlike the constructor's. Exceptions therefore reach
        /// the caller, and retVal is read only after a successful run.
        /// </summary>
        static public int Run(string[] args, bool uncaught = true)
        {
            return new CACmd(args, uncaught).retVal;
        }
        public int retVal { get; private set; }
        const int UnkERR = -1;
        const int dataERR = -3;
        const int hostERR = -2;
        const int argERR = -4;
        public DbFacIF dbfac { get; private set; }
        public List<Action> acts { get; private set; }
        public CACmd(IEnumerable<string> args, bool uncaught = false, bool silent = false)
        {
            if (uncaught)
            {
                run(args, silent);
                return;
            }
            try
            {
                run(args, silent);
            }
            catch (consExcArgument ex)
            {
                // l is null only if the failure came before the logger was assigned in run.
                if (l != null)
                {
                    l.logLocal(ex);
                }
                retVal = argERR;
            }
            catch (consExcServerUnreachable ex)
            {
                // This case sets the code without logging anything.
                retVal = hostERR;
            }
            catch (consExcFailure ex)
            {
                if (l != null)
                {
                    l.logBoth(ex);
                }
                retVal = dataERR;
            }
            catch (Exception ex)
            {
                if (l != null)
                {
                    l.logLocal(ex);
                    // The remote attempt is guarded so that a second failure while logging cannot
                    // escape the constructor.
                    try
                    {
                        l.logRemote(ex);
                    }
                    catch (Exception)
                    {
                        // the log file is what failed (-logs naming a folder that does not exist)
                    }
                }
                retVal = UnkERR;
            }

        }
        private void run(IEnumerable<string> args, bool silent)
        {
            //util
            timer = Timer2.I;
            l = new Logger2(timer, silent);
            paras = ShellParasFac.I.parseCommands(l, args.ToArray());
            if (paras.logs != null)
            {
                l.setFile(paras.logs.orig);
            }
            ActionFactory.I.createAction(this)
                .ForEach(p => { p.start(); });
            //return 0
            retVal = 0;
        }
        /// <summary>
        /// Skips argument parsing and catches nothing. retVal keeps its default of 0 here.
        /// </summary>
        public CACmd(ShellParas args, bool silent = false)
        {
            //util
            timer = Timer2.I;
            l = new Logger2(timer, silent);
            paras = args;
            if (paras.logs != null)
            {
                l.setFile(paras.logs.orig);
            }
            ActionFactory.I.createAction(this)
                .ForEach(p => { p.start();});
        }
    }
}
