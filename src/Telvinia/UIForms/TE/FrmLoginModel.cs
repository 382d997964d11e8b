/*
 * Runs a login dialog and turns what the user enters into an open master-database connection. The
 * constructor builds the frmLogin dialog from the saved settings and hooks its FormClosing event,
 * and Show then runs it modally. When the user confirms, hClosing checks the user name and calls
 * test, which tries the connection and, if required, an admin check. The dialog is kept open until
 * test stores a connection in result. On success it can save the last user and server back into
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Telvinia.AutoTranslation;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.TE.Ops;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public class FrmLoginModel : FmrLoginModelIF
    {
        private readonly frmLogin dlgLogin;
        public bool remember { get; private set; }
        public TEUserSettingsIF settings { get; private set; }

        public string LoginError
        {
            set { dlgLogin.LoginError = value;  }
        }

        public ServerPort ServerPort
        {
            // The dialog holds the server as text; it is parsed into a ServerPort on every read.
            get { return ExtFullDBAddress.GetDBServerPort(dlgLogin.ServerPort); }
        }

        public Creds Creds
        {
            get { return dlgLogin.Credentials; }
            set { dlgLogin.Credentials = value; }
        }

        public bool NeedSU { get; private set; }

        public FrmLoginModel(TEUserSettingsIF settings, ServerPort sp, bool rememberUser, Creds cr, bool needSU)
        {
            string sNeedSU = null;

            if (needSU)
            {
                sNeedSU = ExLngTxts.ExlngDefTxt("frmMain.LoginSuperuser");
            }

            NeedSU = needSU;

            this.settings = settings;

            this.remember = rememberUser;
            // The first argument tells the dialog whether a server was passed in. Without passed
            // credentials, the last user name is filled in with a null password. Without a server,
            // the last selected server is used.
            this.dlgLogin = new frmLogin(sp != null, ServerNames, sNeedSU)
            {
                Credentials = cr != null ? cr : new Creds(LastSelectedUsername, null),
                ServerPort = sp?.ToString() ?? LastSelectedServer
            };

            // Every close of the dialog, whether by OK or not, goes through hClosing.
            this.dlgLogin.FormClosing += hClosing;
        }

        public string masterdb
        {
            get { return settings.Servers[ServerPort.ToString()]; }
        }

        public TEMasterDBIF Show()
        {
            dlgLogin.ShowDialog();
            // result is set only by a successful test, so a dialog closed without one returns null
            // here.
            return result;
        }

        // preferences settings
        public string LastSelectedUsername { get { return settings.LastSelectedUsername; } set { settings.LastSelectedUsername = value; } }

        public string LastSelectedServer { get { return settings.LastSelectedServer; } set { settings.LastSelectedServer = value; } }

        public IEnumerable<string> ServerNames
        {
            get { return settings.Servers.Keys; }
        }

        public string test()
        {
            try
            {
                // An exception thrown anywhere in this try, including from masterdb, is turned
                // into an error text instead of reaching the caller.
                TEMasterDBIF mdb = new TEMasterDB(ServerPort, Creds, masterdb, true);

                if (NeedSU)
                {
                    // The connection is returned only when the user's admin flag passes
                    // ExtOther.IsAllowed. Otherwise result stays unset and the login fails.
                    if (ExtOther.IsAllowed(mdb.GetUserWithEffectiveRights(Creds.un, Guid.Empty, Guid.Empty).Flags.IsAdmin))
                    {
                        result = mdb;
                        return "";
                    }
                    return ExLngTxts.ExlngDefTxt("error.SuperUserRequired");
                }
                result = mdb;
                return "";
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ServerPort);
                Trace.WriteLine(Creds.un);
                // The error text depends on the exception message: one containing "establish" is
                // shown as a connection failure, any other as a bad user name or password.
                return ExLngTxts.ExlngDefTxt(ex.Message.Contains("establish") ? "error.ErrorConnFailed" : "error.ErrorLoginUsernameOrPassword");
            }
        }

        public TEMasterDBIF result { get; private set; }

        private void hClosing(object sender, FormClosingEventArgs e)
        {
            if (dlgLogin.DialogResult == DialogResult.OK)
            {
                if (Creds.un.exIsNullOrWS())
                {
                    dlgLogin.LoginError = ExLngTxts.ExlngDefTxt("frmLogin.ErrorUserNameRequired");
                    e.Cancel = true;
                }
                else
                {
                    LoginError = test();
                    // This line both sets e.Cancel and tests it. With result still null, the
                    // dialog stays open showing the error from test, and the user can try again.
                    if ((e.Cancel = result == null) == false)
                    {
                        // parameters are ok
                        if (remember)
                        {
                            // Blank values are never written, so an empty field cannot clear a
                            // saved username or server.
                            if (!dlgLogin.Credentials.un.exIsNullOrWS()) LastSelectedUsername = dlgLogin.Credentials.un;
                            if (!dlgLogin.LastSelectedServer.exIsNullOrWS()) LastSelectedServer = dlgLogin.LastSelectedServer;
                        }
                    }
                }
            }
        }
    }
}
