/*
 * Turns the command names listed in the parsed parameters into action instances, one per name and
 * in the same order. An unknown name throws ArgumentException. legalCommands lists the four
 * accepted names, and the spreadsheet term export is always built without the group ID column.
 */
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.TE.Ops
{
    public class ActionFactory
    {
        #region Singleton Pattern
        private ActionFactory()
        {
        }
        public static readonly ActionFactory I = new ActionFactory();
        #endregion
        #region commands
        //term
        public const string exportTermTbx = "exportTermTbx";
        public const string exportTermXlsx = "exportTermXlsx";
        //tm
        public const string exportTmTmx = "exportTmTmx";
        public const string exportTmXlsx = "exportTmXlsx";
        public static readonly List<string> legalCommands = new List<string>()
        {
            //term
            exportTermTbx, 
            exportTermXlsx, 
            //tm
            exportTmTmx,
            exportTmXlsx            
        };
        #endregion
        #region create
        /// <summary>
        /// Every action is created before any of them runs, so an unknown command aborts the run
        /// before any export starts. The recognised commands are logged only after all of them have
        /// been created.
        /// </summary>
        internal List<ActionAbs> createAction(CACmd p)
        {
            p.l.logFindActions();
            List<ActionAbs> actions = I.findAction(p);
            ExtLogger.logLocalActions(p.l, p.paras);
            return actions;
        }
        public List<ActionAbs> findAction(CACmd prog)
        {
            return prog.paras.actions
                .Select(p => CreAction(prog, p))
                .ToList();
        }
        /// <summary>
        /// The switch cases match the constant fields, so the accepted names are exactly those of
        /// legalCommands.
        /// </summary>
        public static ActionAbs CreAction(CACmd p, string cmd)
        {
            switch (cmd)
            {
                //term
                case exportTermTbx:
                    return new ActionExportTermTbxMulti(p);
                case exportTermXlsx:
                    return new ActionExportTermXlsxMulti(p, false);
                //tm
                case exportTmTmx:
                    return new ActionExportTMTmx(p);
                case exportTmXlsx:
                    return new ActionExportTMXlsx(p);
                //default
                default: throw new ArgumentException($"{cmd} not recognized as Command");
            }
        }
        #endregion
    }
}
