/*
 * Builds a panel for choosing the source and settings of an import. The source radio group decides
 * which of six file or list inputs are visible, and its flags pick the single input that
 * InputValid and File consult. The constructor stores the list selections, creates the option
 * controls, lets setVals switch off sources the caller lacks, lays out the controls, then
 * subscribes to evChg and calls updInput once so visibility matches the initial selection. FrmDta
 * copies all results into a new FrmDtaTrmImpSel.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using PJLControls;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
    public class ucTrmImpSel : ucWrapPanel
    {
        ucRequireListSel ucRequireListSelTmx, ucRequireListSelTbx, ucRequireListSelDS;
        ucRequireFile ucFileInputTMX, ucFileInputTBX, ucRequireFileDS;
        /// <summary>
        /// List selections for the three PostgreSQL inputs; the parameterless constructor passes
        /// null for all three.
        /// </summary>
        readonly ListSel<string> tmxSel, tbxSel, dsSel;
        readonly bool hasTm, hasDS;
        readonly ucRadioTrmImpSrc ucRadioTrmImpSrc1;
        readonly ucRadioTrmImportMode ucRadioTrmImportMode1;
        readonly ucChkGrpTrmImpOpts2 ucChkGrpTrmImpOpts21;
        /// <summary>
        /// Passes false for every availability flag, so setVals disables current TM, current data
        /// source and all three PostgreSQL options.
        /// </summary>
        public ucTrmImpSel() : this(false, false, false, null, null, null) { }
        /// <summary>
        /// Field initializers run before the constructor body, so uctop exists when init wraps
        /// controls into it.
        /// </summary>
        readonly ucWrapPanel uctop = new ucWrapPanel(true);
        public ucTrmImpSel(bool hasTm, bool hasDS, bool hasTEM, ListSel<string> tmxSel, ListSel<string> tbxSel, ListSel<string> dsSel)
            : base(false)
        {
            // These fields are assigned before init because init hands dsSel, tbxSel and tmxSel to
            // the list inputs.
            this.hasDS = hasDS;
            this.hasTm = hasTm;
            this.dsSel = dsSel;
            this.tmxSel = tmxSel;
            this.tbxSel = tbxSel;
            ucChkGrpTrmImpOpts21 = new ucChkGrpTrmImpOpts2();
            ucRadioTrmImportMode1 = new ucRadioTrmImportMode();
            ucRadioTrmImpSrc1 = new ucRadioTrmImpSrc();
            // hasTEM is passed as the useDB argument, so it alone decides whether the PostgreSQL
            // options stay available.
            ucRadioTrmImpSrc1.setVals(hasTm, hasDS, hasTEM);
            init();
            // Subscribed only after init, since updInput touches every input; the direct call that
            // follows sets visibility for the initial selection.
            ucRadioTrmImpSrc1.evChg += hChg;
            updInput();
        }
        ucStackPanel ucright, ucbot;
        void init()
        {
            ucright = new ucStackPanel(ucChkGrpTrmImpOpts21, ucRadioTrmImportMode1);
            uctop.lo.Wrap(ucRadioTrmImpSrc1, ucright);
            ucRequireListSelDS = new ucRequireListSel(true, dsSel, "Datenbank PostgreSQL");
            ucRequireListSelTbx = new ucRequireListSel(true, tbxSel, "Terminologie PostgreSQL");
            ucRequireListSelTmx = new ucRequireListSel(true, tmxSel, "TM PostgreSQL");
            ucRequireFileDS = new ucRequireFile(true, FileExtEnum.NONE, "");
            ucFileInputTMX = new ucRequireFile(true, FileExtEnum.tmx, "TMX Datei");
            ucFileInputTBX = new ucRequireFile(true, FileExtEnum.tbx, "TBX Datei");
            // ucbot holds all six source inputs; updInput later shows only those matching the
            // selected options.
            ucbot = new ucStackPanel(ucFileInputTBX, ucFileInputTMX, ucRequireListSelTbx, ucRequireListSelTmx, ucRequireFileDS, ucRequireListSelDS);
            lo.Wrap(ucbot, uctop);
        }
        void hChg()
        {
            updInput();
        }
        void hideInputs()
        {
            ucFileInputTBX.Visible = ucFileInputTMX.Visible = ucRequireFileDS.Visible = ucRequireListSelTbx.Visible = ucRequireListSelTmx.Visible = ucRequireListSelDS.Visible = false;
        }
        /// <summary>
        /// Each of the six inputs follows exactly one radio flag, so choosing Terminologie TBX
        /// shows only the TBX file input. The options checkbox group shows for TM or data source
        /// choices, the import mode only for terminology.
        /// </summary>
        void updInput()
        {
            hideInputs();
            ucFileInputTBX.Visible = ucRadioTrmImpSrc1.TrmTBX;
            ucRequireListSelTbx.Visible = ucRadioTrmImpSrc1.TrmPG;
            ucFileInputTMX.Visible = ucRadioTrmImpSrc1.TMTMX;
            ucRequireListSelTmx.Visible = ucRadioTrmImpSrc1.TMPG;
            ucRequireFileDS.Visible = ucRadioTrmImpSrc1.DSFile;
            ucRequireListSelDS.Visible = ucRadioTrmImpSrc1.DSPG;
            ucChkGrpTrmImpOpts21.Visible = useTM || useTrn;
            ucRadioTrmImportMode1.Visible = useTrm;
        }
        public bool InputValid
        {
            get
            {
                // Current sources need no further input. Otherwise the file or database choice and
                // the terminology choice select one input: Terminologie Postgres gives useFile
                // false and useTrm true, so the terminology list decides.
                if (useCurr == true)
                    return true;
                if (useFile == false)
                {
                    if (ucRadioTrmImpSrc1.useTrm == false)
                        return ucRequireListSelTmx.Valid;
                    return ucRequireListSelTbx.Valid;
                }
                if (ucRadioTrmImpSrc1.useTrm == false)
                    return ucFileInputTMX.Valid;
                return ucFileInputTBX.Valid;
            }
        }
        public override bool Valid
        {
            get
            {
                // The import mode must be valid even while its control is hidden because no
                // terminology source is selected.
                return ucRadioTrmImportMode1.Valid && InputValid;
            }
        }
        public string File
        {
            get
            {
                // Follows the same branching as InputValid; with a current source selected,
                // useFile and useTrm are both false, so the TM list value is returned.
                if (useFile == false)
                {
                    if (ucRadioTrmImpSrc1.useTrm == false)
                        return ucRequireListSelTmx.Val;
                    return ucRequireListSelTbx.Val;
                }
                if (ucRadioTrmImpSrc1.useTrm == false)
                    return ucFileInputTMX.Val;
                return ucFileInputTBX.Val;
            }
        }
        public bool useTrm
        {
            get
            {
                return ucRadioTrmImpSrc1.useTrm;
            }
        }
        public bool useTrn
        {
            get
            {
                return ucRadioTrmImpSrc1.useTrn;
            }
        }
        public bool useTM
        {
            get
            {
                return ucRadioTrmImpSrc1.useTM;
            }
        }
        public bool useDB
        {
            get
            {
                return ucRadioTrmImpSrc1.useDB;
            }
        }
        public bool useFile
        {
            get
            {
                return ucRadioTrmImpSrc1.useFile;
            }
        }
        public bool useCurr
        {
            get
            {
                return ucRadioTrmImpSrc1.useCurr;
            }
        }
        /// <summary>
        /// These options are read from the checkbox group whether or not it is visible.
        /// </summary>
        public bool useTgt
        {
            get
            {
                return ucChkGrpTrmImpOpts21.useTgt;
            }
        }
        public bool Split
        {
            get
            {
                return ucChkGrpTrmImpOpts21.Split;
            }
        }
        public bool LowerCase
        {
            get
            {
                return ucChkGrpTrmImpOpts21.LowerCase;
            }
        }
        public bool RemDupl
        {
            get
            {
                return ucChkGrpTrmImpOpts21.RemDupl;
            }
        }
        public ImportModes Mode
        {
            get
            {
                return ucRadioTrmImportMode1.Val;
            }
        }
        public FrmDtaTrmImpSel FrmDta
        {
            get {
                // Each read builds a new snapshot, evaluating every property, File included,
                // against the controls' state at that moment.
                return new FrmDtaTrmImpSel()
                {
                    File = File,
                    useTrm = useTrm,
                    useTrn = useTrn,
                    useTM = useTM,
                    useDB = useDB,
                    useFile = useFile,
                    useCurr = useCurr,
                    useTgt = useTgt,
                    Split = Split,
                    LowerCase = LowerCase,
                    RemDupl = RemDupl,
                    Mode = Mode
                };
            }
        }
    }
}
