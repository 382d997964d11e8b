/*
 * Holds the settings for one shell export run after parsing: server and port, database name,
 * export file, credentials, masquerade user, source and target culture, log location and the list
 * of action names. A dictionary constructor looks up each known parameter name, using null when
 * the name is absent. It then passes the values to the main constructor, which converts the
 * strings into typed values. The raw argument tokens are also kept so that ToString can reproduce
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.Ops
{
    public class ShellParas
    {
        #region Paramter Defines

        // General

        public const string AccountServer = "AccountServer";
        /// <summary>
        /// When parameters come through ShellParasFac.parseCommands, names match case-sensitively,
        /// so "-DBNAME" is not read as dbname.
        /// </summary>
        public const string DBNAME = "dbname";

        public const string exportfile = "exportfile";


        public const string AccountUser = "AccountUser"; // chg 2019 03 01
        public const string AccountPassword = "AccountPassword"; // chg 2019 03 01
        public const string MasqueradeUser = "MasqueradeUser";


        public const string SourceCulture = "SourceCulture"; // chg 2019 05 08 source culture added.
        public const string TargetCulture = "TargetCulture"; // chg 2019 05 08

        public const string LOGS = "logs";

        #endregion

        #region ServerPort

        public ServerPort ServerPort { get; private set; } /* chg 2019 03 01 */

        #endregion

        #region DB name

        public string dbname { get; private set; }
        #endregion

        #region export file

        /// <summary>
        /// Wraps a path and derives its first two backslash-separated parts as a UNC share root.
        /// </summary>
        public class remote
        {
            public string orig { get; private set; }
            public string share { get; private set; }

            public remote(string s)
            {
                orig = s;
                string[] a = s.Split(new[] { '\\' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Empty parts are dropped, so for \\srv\exp\out.tbx the parts are srv, exp and
                // out.tbx, giving the share \\srv\exp; a path with one part gives a null share.
                share = a.Length > 1 ? $"\\\\{a[0]}\\{a[1]}" : null;
            }

            public override string ToString()
            {
                return orig;
            }
        }

        /// <summary>
        /// The export file is always wrapped in a remote, while logs stays null when no log path is
        /// given.
        /// </summary>
        public remote file { get; private set; }
        #endregion

        #region Credentials for the Postgres DB

        public Creds credsDB { get; private set; }

        #endregion
        #region Masquerade User

        public string masquser { get; private set; }

        #endregion

        #region Culture Pair Source/Target

        /// <summary>
        /// A new pair is built on each read, so changes made to src through its internal setter
        /// show up the next time cp is read.
        /// </summary>
        public CulPair cp
        {
            get
            {
                return new CulPair(src, tgt);
            }
        }

        public Cul tgt { get; private set; }

        public Cul src { get; internal set; }
        #endregion
        #region logs

        public remote logs { get; private set; }

        #endregion
        #region actions

        /// <summary>
        /// Names that ShellParasFac.parseCommands found in ActionFactory.legalCommands and removed
        /// from the value dictionary.
        /// </summary>
        public List<string> actions { get; private set; }
        #endregion

        #region constructor
        /// <summary>
        /// Keys that are missing become null arguments, and keys with unrecognised names are
        /// ignored.
        /// </summary>
        public ShellParas(IEnumerable<string> orig, List<string> actions, IDictionary<string, string> data)
            : this(orig, actions,
                    data.ContainsKey(AccountServer)/* chg 2019 03 01 */ ? data[AccountServer] : null,
                    data.ContainsKey(DBNAME) ? data[DBNAME] : null,
                    data.ContainsKey(exportfile) ? data[exportfile] : null,
                    data.ContainsKey(AccountUser) ? data[AccountUser] : null /* chg 2019 03 01 */,
                    data.ContainsKey(AccountPassword) ? data[AccountPassword] : null,
                    data.ContainsKey(MasqueradeUser) ? data[MasqueradeUser] : null,
                    data.ContainsKey(SourceCulture) ? data[SourceCulture] : null,/* chg 2019 05 08 par */
                    data.ContainsKey(TargetCulture) ? data[TargetCulture] : null, /* chg 2019 05 08 par */
                    data.ContainsKey(LOGS) ? data[LOGS] : null)
        {
        }

        IEnumerable<string> args { get; set; }
        /// <summary>
        /// Joins the raw tokens with single spaces; for instances made by ShellParasFac.Create
        /// these are the name and value pairs without leading dashes.
        /// </summary>
        public string args2
        {
            get
            {
                return string.Join(" ", args.ToArray()).Trim();
            }
        }


        // while creating populate the internal data values
        public ShellParas(IEnumerable<string> args, List<string> actions,
                        string server,
                        string dbname, /* chg 2019 03 01 */
                        string file,
                        string user, /* chg 2019 03 01 */
                        string pw, /* chg 2019 05 08 */
                        string masquser,
                        string src, //chg 2019 05 08
                        string tgt, // chg 2019 05 08
                        string logs)
        {
            this.actions = actions;
            this.args = args;

            ServerPort = ExtFullDBAddress.GetDBServerPort(server);
            this.dbname = dbname;
            this.file = new remote(file);
            credsDB = new Creds(user, pw);
            this.masquser = masquser;
            // A target that is null, or "inv-inv" in any case and with surrounding blanks, becomes
            // the invariant culture; any other value is parsed as an IETF tag.
            this.tgt = tgt == null || tgt.Trim().ToLower().Equals("inv-inv") ? Cul.InvariantCulture : CulFac.FromIETF(tgt, false);
            this.src = src == null || src.Trim().ToLower().Equals("inv-inv") ? Cul.InvariantCulture : CulFac.FromIETF(src, false);
            // A remote is created only when a log path is given, so logs can be null.
            this.logs = logs == null ? null : new remote(logs);
        }

        #endregion

        #region ToString()

        public override string ToString()
        {
            return args2;
        }

        #endregion

    }
}
