/*
 * Builds ShellParas objects for the export commands. CreateExport turns a database type, command
 * name, connection data and culture pair into a flat "-name value" argument array. parseCommands
 * pairs those tokens into a dictionary and moves names listed in ActionFactory.legalCommands into
 * an actions list. The remaining entries feed the ShellParas dictionary constructor. The specific
 * export helpers only pick the database type and command name. Create bypasses parsing and builds
 * ShellParas directly from separate values. Access goes through the single instance I.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.Ops
{
    public class ShellParasFac
    {

        /// <summary>
        /// Single shared instance; the private constructor stops other code from creating more.
        /// </summary>
        public static readonly ShellParasFac I = new ShellParasFac();

        private ShellParasFac()
        {

        }


        public ShellParas Create(List<string> acts, string server, string db, string file, string user,
        string pw, string masq, string src, string tgt, string logs)
            /* chg 2019 03 01 */
        {
            // This list only becomes args, which ToString reports; the typed values come from the
            // separate arguments that follow. The masquerade user is left out of this list.
            return new ShellParas(new List<string> {
                                            ShellParas.AccountServer, server,
                                            ShellParas.DBNAME, db,
                                            ShellParas.exportfile, file,
                                            ShellParas.AccountUser, user,
                                            ShellParas.AccountPassword, pw,
                                            ShellParas.SourceCulture, src,
                                            ShellParas.TargetCulture, tgt,
                                            ShellParas.LOGS, logs
                                    }, /* chg 2019 05 08 add src tgt cul ietf */
                                        acts,
                                        server,
                                        db,
                                        file,
                                        user, /* chg 2019 03 01 */
                                        pw,
                                        masq,
                                        src, /* chg 2019 05 08 par type */
                                        tgt, /* chg 2019 05 08 par type */
                                        logs);
        }

        /// <summary>
        /// Builds the argument array from the session's selected terminology and then parses it
        /// back, so the result goes through the same checks as a command line. It pairs the
        /// terminology's technical source culture with the session's target culture and gives no
        /// log file.
        /// </summary>
        public static ShellParas CreateTrmXmlExport(SessionIF s, string fn)
        {
            return I.parseCommands(new Logger2(Timer2.I, true), CreateExport(EnumTelviniaDBType.Terminology, "exportTermTbx",
                s.TEMaster.ServerPort, s.TEMaster.Creds,
                s.Terminologies.Selected.NameShrt, new CulPair(s.Terminologies.Selected.Culs.SrcTech, s.Culs.Tgt), fn/*full file name*/, null));
        }

        /// <summary>
        /// The four TrmExpData helpers differ only in database type and command name, which is
        /// either Terminology or TranslationMemory, exported as TBX, TMX or XLSX.
        /// </summary>
        public static string[] CreateTrmXMLExport(TrmExpData ca)
        {
            return CreateExport(EnumTelviniaDBType.Terminology, "exportTermTbx",
                ca.DBAddress.ServerPort, ca.PGCredentials,
                ca.DBAddress.dbname, ca.cp, ca.TgtFile, ca.LogFile, ca.MasqUser);
        }

        public static string[] CreateTrmXLXExport(TrmExpData ca)
        {
            return CreateExport(EnumTelviniaDBType.Terminology, "exportTermXlsx",
               ca.DBAddress.ServerPort, ca.PGCredentials,
               ca.DBAddress.dbname, ca.cp, ca.TgtFile, ca.LogFile, ca.MasqUser);
        }

        public static string[] CreateTMXMLExport(TrmExpData ca)
        {
            return CreateExport(EnumTelviniaDBType.TranslationMemory, "exportTmTmx",
                ca.DBAddress.ServerPort, ca.PGCredentials,
                ca.DBAddress.dbname, ca.cp, ca.TgtFile, ca.LogFile, ca.MasqUser);
        }

        public static string[] CreateTMXLXExport(TrmExpData ca)
        {
            return CreateExport(EnumTelviniaDBType.TranslationMemory, "exportTmXlsx",
                ca.DBAddress.ServerPort, ca.PGCredentials,
                ca.DBAddress.dbname, ca.cp, ca.TgtFile, ca.LogFile, ca.MasqUser);
        }

        public static string[] CreateExport(EnumTelviniaDBType typ, string cmd, ServerPort sp, Creds creds, string dbname, CulPair cp, string tgt, string log = null, string masquser = null)
        {
            List<string> res;

            var l = new List<string> {
                "-" + ShellParas.DBNAME, S.exFmt("{0}{1}", new string[] { ExEnumTelviniaDBType.ToPrefix(typ), dbname }),
                S.exFmt("-{0} ", new string[] { cmd }),
                "-" + ShellParas.exportfile, tgt,
                "-" + ShellParas.AccountServer,
                sp.ToString(),
                "-" + ShellParas.AccountUser,creds.un,
                "-" + ShellParas.AccountPassword,creds.pw,
                "-" + ShellParas.SourceCulture, cp.Src.IetfLanguageTag,
                "-" + ShellParas.MasqueradeUser,masquser ?? "TELVINIA-global"
            };

            res = l;

            if (log != null)
            {
                res.AddRange(new string[]{
                "-" + ShellParas.LOGS,log});
            }

            // A target culture whose LCID is 127 is omitted; ShellParas then treats the missing
            // value as the invariant culture.
            if (cp.Tgt.LCID != 127)
            {
                res.AddRange(new string[]{
                "-" + ShellParas.TargetCulture, cp.Tgt.IetfLanguageTag});
            }

            return res.ToArray();
        }

        public ShellParas parseCommands(LoggerIF l, string[] args)

        {
            // Index of the current token; it advances only after a token has been handled.
            int p = 0;
            try
            {
                l.logLocalParaRaw(args);
                Dictionary<string, string> paras = new Dictionary<string, string>();
                // True when the next token must be a "-name", either at the start or right after a
                // value has been taken.
                var needcommand = true;


                while (p < args.Length)
                {
                    try
                    {
                        var arg = args[p].Trim();

                        // A name followed directly by another name keeps a null value, as the
                        // command flag from CreateExport does.
                        if (arg.StartsWith("-"))
                        {
                            var paraName = arg.Substring(1);
                            if (paras.ContainsKey(paraName))
                            {
                                // A repeated name is rejected rather than overwritten, e.g.
                                // "-dbname a -dbname b".
                                throw new Component.consExcArgument(string.Format("Argument Error: duplicate parameter {0}", paraName));
                            }
                            else
                            {
                                paras.Add(paraName, null);
                                needcommand = false;
                            }
                        }
                        else
                        {
                            if (needcommand)
                            {
                                // A value at the start, or two values in a row such as "-dbname a
                                // b", has no name to attach to.
                                throw new consExcArgument(string.Format("Argument Error: {0} paramter name expected", arg));
                            }
                            else
                            {
                                // The value goes to the most recently added name, which relies on
                                // the dictionary listing keys in the order they were added.
                                paras[paras.Last().Key] = arg;
                                needcommand = true;
                            }
                        }
                        p = p + 1;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                l.logLocalParaMatched(paras);

                Dictionary<string, string> paras2 = new Dictionary<string, string>(paras);

                // Example: for "-dbname X -exportTermTbx -exportfile f", if exportTermTbx is a
                // legal command it becomes an action and only dbname and exportfile remain as
                // values.
                var actions = paras2.Keys.Where(k => ActionFactory.legalCommands.Contains(k)).ToList();
                actions.ForEach(k => paras2.Remove(k));

                ShellParas temp = new ShellParas(args, actions, paras2);

                ExtLogger.logLocalParas(l, temp);

                return temp;
            }
            catch (Exception e)
            {
                // Argument errors pass through unchanged; any other failure is logged and replaced
                // by a generic argument error that does not carry the original exception.
                if (e is Component.consExcArgument)
                {
                    throw;
                }
                else
                {
                    l?.logLocal(e);
                    throw new Component.consExcArgument("unknown Argument Error");
                }
            }
        }
    }


}
