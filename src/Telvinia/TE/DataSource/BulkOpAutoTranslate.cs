/*
 * Builds a bulk text operation that auto-translates rows. The constructor gives the wrapped
 * BareAutoTranslate a reference back to this object. PrepareDialog builds the dialog. PrepareStart
 * reads that dialog to build the translation engine, initialises it with the user's DeepL and
 * Google API keys and sets the selected service.
 */
using Telvinia.Data.Base;
using Telvinia.TE.Ops;
using Telvinia.UIForms.TE;
using System.Windows.Forms;
using Telvinia.AutoTranslation;

namespace Telvinia.TE.DataSource
{

    public class BulkOpAutoTranslate :BulkOpGenericUI
    {
        frmAutoTranslate dlg;

        public AutoTranslationImp at { get; private set; }

        public BulkOpAutoTranslate() : base(new BareAutoTranslate(), 
            BulkDelegateInitFact.CreateIniObject("mnuEditTextAutoTranslate"),true)
        {
            ((BareAutoTranslate)Operation).bulkOp = this;
        }

        public override Form Dialog => dlg;

        public override void PrepareDialog()
        {
            dlg = new frmAutoTranslate(Callback.Session, 0, Callback.updateAutoTranslationTotalCharacters);
        }

        public override void PrepareStart()
        {
            // The pair combines the grid's Src with the Tgt from the dialog's own pair, not the
            // grid's Tgt.
            at = new AutoTranslationImp(new CulPair(Callback.Culs.Src, dlg.at.cp.Tgt));
            at.tg.init(Callback.Session.UserSettings.DeeplAPIkey, Callback.Session.UserSettings.GoogleAPIkey);
            at.TranslationService = dlg.SelectedService;
        }

    }
}
