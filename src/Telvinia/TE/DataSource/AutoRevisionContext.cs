/*
 * Creates the automatic revisions of a database data source around an operation (for example a
 * file import), as the user setting AutoRevision asks: 1 never, 2 after confirming or editing the
 * comment in frmRevisionText, 3 always. File data sources have no revisions.
 */
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.UIForms;

namespace Telvinia.TE.DataSource
{
    public class AutoRevisionContext
    {
        private readonly SessionIF s;

        public AutoRevisionContext(SessionIF s)
        {
            this.s = s;
        }

        /// <param name="ps">progress of the revision copy, or null</param>
        /// <param name="txtKey">language key of the revision comment</param>
        /// <param name="withcontextinformation">copy the context information too</param>
        /// <param name="always">create the revision whatever the setting says</param>
        public void CreateRevision(PrgSinkIF ps, string txtKey, bool withcontextinformation, bool always)
        {
            DSDBIF db = s.getDSDB();
            if (db == null)
                return;
            string txt = ExLngTxts.ExlngDefTxt(txtKey);
            int mode = always ? 3 : s.UserSettings.AutoRevParsed;
            if (mode == 1)
                return;
            if (mode == 2)
            {
                using (var d = new frmRevisionText())
                {
                    d.txtRevisionText.Text = txt;
                    if (d.ShowDialog() != DialogResult.OK)
                        return;
                    txt = d.txtRevisionText.Text;
                }
            }
            db.CreateNewRevision(txt, withcontextinformation, ps);
        }
    }
}
