/*
 * Edits a culture through paired IETF and LCID text boxes. ucLangModel holds the current Cul and
 * the controls. When either box loses focus, it parses the text through CulFac and keeps the
 * previous culture if that throws. It then rewrites both boxes and the display label from the
 * culture and calls the change callback. ucLanguageCompact and ucLanguage each build the same six
 * controls, give them to a model whose callback raises their evValChg, and lay them out either in
 * three nested panels or flat. Both report Valid only while the culture differs from
 * InvariantCulture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Telvinia.Data.Base;

namespace Telvinia.UIForms
{
    /// <summary>
    /// UCLangModel is the plain model functionality for the language composites.
    /// </summary>
    public class ucLangModel
    {
        internal ucTB tbLCID;
        internal ucTB tbIETF;
        internal ucLbl lblLng;
        internal ucLbl lblIETF;
        internal ucLbl lblLCID;
        internal ucLbl lblLngDisp;
        /// <summary>
        /// Starting at InvariantCulture means a new model counts as having no culture until a code
        /// is entered.
        /// </summary>
        private Cul _cul = Cul.InvariantCulture;
        private readonly Action hChg; // option for getting a trigger when the language has been changed
        /// <summary>Construct with references to all controls.</summary>
        public ucLangModel(
            Action hChg,		// trigger when the language has been changed
                                    ucLbl lblLng,		// lable for the language

                                    ucLbl lblLngDisp,	//long text display

                                    ucLbl lblIETF,		// ident ietf
                                    ucTB tbIETF,		// read write textbox for the ietf code
                                    ucLbl lblLCID,      // lbl lcid
                                    ucTB tbLCID		// textbox for the LCID code in int
            )
        {
            this.hChg = hChg;

            this.lblLng = lblLng;
            this.lblLngDisp = lblLngDisp;

            this.lblIETF = lblIETF;
            this.tbIETF = tbIETF;

            this.lblLCID = lblLCID;
            this.tbLCID = tbLCID;

            this.tbLCID.Leave += (o, e) => { parseLCID(); };
            this.tbIETF.Leave += (o, e) => { parseIETF(); };
        }
        private void parseIETF()
        {
            try
            {
                // If FromIETF throws, _cul keeps its previous value, and the finally block
                // overwrites the bad text with that culture's tag.
                this._cul = Data.Base.CulFac.FromIETF(this.tbIETF.Text);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                this.updCtls();
                // hChg fires after every parse attempt, including failed ones and ones that leave
                // the culture unchanged.
                this.hChg?.Invoke();
            }
        }
        private void parseLCID()
        {
            try
            {
                // int.Parse throws on empty or non-numeric text; for input like "abc" the catch
                // keeps the culture, and updCtls puts its LCID back in the box.
                var lcid = int.Parse(this.tbLCID.Text);
                // For 127 the culture is left as it is and only the controls are refreshed.
                if (lcid == 127)
                {
                    this.updCtls();
                }
                else
                {
                    this._cul = Data.Base.CulFac.FromLCID(lcid);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.updCtls();
                this.hChg?.Invoke();
            }
        }

        internal void updCtls()
        {
            if (!this.hasCul)
            {
                // With no culture, the LCID box shows a placeholder and both boxes get the error
                // background, while the IETF box and the display label are still filled from the
                // current culture.
                this.tbLCID.Text = " --- ";
                this.tbLCID.BackColor = tbIETF.BackColor = Style.Cols.ErrorBGCol;
            }
            else
            {
                this.tbLCID.Text = this.Cul.LCID.ToString();
                // new Color() is Color.Empty, which replaces the error background set in the other
                // branch.
                this.tbLCID.BackColor = this.tbIETF.BackColor = new Color();
            }

            this.tbIETF.Text = Cul.IetfLanguageTag;

            lblLngDisp.Text = this.Cul.DisplayName;
        }
        public Cul Cul
        {
            get => _cul;
            set
            {
                // Equal values skip the refresh, and the setter never calls hChg, so only edits in
                // the boxes raise the change event.
                if (this._cul.Equals(value))
                    return;
                _cul = value;
                updCtls();
            }
        }
        public bool hasCul => !this.Cul.Equals(Cul.InvariantCulture);
        public string LTxt { get => lblLng.Text; set => lblLng.Text = value; }
    }
    /// <summary>
    /// Allows setting up a compact language control.
    /// </summary>
    public class ucLanguageCompact : Telvinia.UIForms.ucWrapPanel
    {
        public ucLangModel Model { get; private set; }
        /// <summary>
        /// init must run first because Model is created there; the trailing updCtls paints the
        /// initial no-culture state.
        /// </summary>
        public ucLanguageCompact(string lbl) : base(false)
        {
            init();
            Model.lblLng.Text = lbl;
            Model.updCtls();
        }
        private void init()
        {
            // The lambda reads evValChg when it runs, so handlers added after construction are
            // still called.
            Model = new ucLangModel(
                () => { this.evValChg?.Invoke(); },
                new ucLbl() { TextAlign = ContentAlignment.MiddleLeft },
                new ucLbl(Style.Sizes.widePrt) { TextAlign = ContentAlignment.MiddleCenter },
                new ucLbl("IETF:", Style.Sizes.narrPrt), new ucTB(Style.Sizes.narrPrt) { TextAlign = HorizontalAlignment.Center },
                new ucLbl("LCID:", Style.Sizes.narrPrt), new ucTB(Style.Sizes.narrPrt)
                );

            this.lo.Wrap(
                new ucWrapPanel(true, this.Model.lblLng),
                new ucWrapPanel(true, this.Model.lblLngDisp),
                new ucWrapPanel(true,
                this.Model.lblIETF, this.Model.tbIETF, this.Model.lblLCID, this.Model.tbLCID));
        }
        public event Action evValChg;
        public override bool Valid => Model.hasCul;
    }

    public class ucLanguage : ucWrapPanel
    {
        public ucLangModel Model { get; private set; }
        private ucTB tbLCID;
        private ucTB tbIETF;
        private ucLbl lblLng;
        private ucLbl lblIETF;
        private ucLbl lblLCID;
        private ucLbl lblLngDisp;

        public ucLanguage(string lbl) : base(true)
        {
            this.init();
            this.lblLng.Text = lbl;
            Model.updCtls();
        }
        private void init()
        {
            var l0 = this.lblLng = new ucLbl();
            var l1 = this.lblLngDisp = new ucLbl(Style.Sizes.widePrt);

            var l2 = this.lblIETF = new ucLbl("IETF:", Style.Sizes.narrPrt);
            var tb0 = this.tbIETF = new ucTB(Style.Sizes.narrPrt) { TextAlign = HorizontalAlignment.Center };

            // The ucLanguage fields and the model refer to the same control instances, which are
            // assigned inline in the argument list.
            this.Model = new ucLangModel(() => { this.evValChg?.Invoke(); },l0,l1,l2, tb0,
                this.lblLCID = new ucLbl("LCID:", Style.Sizes.narrPrt), this.tbLCID = new ucTB(Style.Sizes.narrPrt));
            this.lo.Wrap(this.lblLng, this.lblLngDisp, this.lblIETF, this.tbIETF, this.lblLCID, this.tbLCID);
        }

        public event Action evValChg;
        public override bool Valid => Model.hasCul;
    }
}
