using Telvinia.UIForms.TE;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{

    /// <summary>
    /// Builds a bulk text operation that fills rows with generated dummy text. The wrapped
    /// BareDummyTranslate gets Model through a lambda, so it reads the value set by PrepareStart
    /// rather than the value at construction time. PrepareStart builds that model from the dialog's
    /// settings.
    /// </summary>
    public class BulkOpDummyTranslate : BulkOpGenericUI
    {
        public int currentIndex = 0;
        string Text;

        frmDummyTranslate dlg;

        public BulkOpDummyTranslate() : base(new BareDummyTranslate(),
            BulkDelegateInitFact.CreateIniObject("mnuEditTextDummyTranslate"), true)
        {
            ((BareDummyTranslate)Operation).Modelg = (() => Model);
        }
        public override void PrepareDialog()
        { dlg = new frmDummyTranslate(Callback.Culs); }

        public Str.DummytranslateModelBase Model { get; protected set; }

        public override void PrepareStart()
        {
            Model = creModel;
        }

        public Str.DummytranslateModelBase creModel
        { get {
                // Splittable selects the letter-based model, otherwise the word-based model. Both
                // receive the dialog's sample, run length and replace flag.
                if (dlg.Splittable)
                {  return new Str.DummytranslateModelLetter(dlg.Sample, dlg.RunLength, true, dlg.Replace); }
                else
                {    return new Str.DummytranslateModelWord(dlg.Sample, dlg.RunLength, true, dlg.Replace); }
            }
        }

        public override Form Dialog => dlg;
    }
}
