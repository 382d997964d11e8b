/*
 * Two background terminology operations. AsyncGenTrm1 imports the session data set's raw texts
 * into the selected terminology. AsyncGenTrm2 hands the work to a GenTrm2 built from its
 * constructor arguments and runs it with the progress sink. It reports errors in a message box and
 * forwards the completion arguments to a callback supplied by the caller.
 */
using System.Data.Common;
using Telvinia.Component;
using System.Windows.Forms;
using System;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    class AsyncGenTrm1 : BWEventHandlerEmpty
    {
        private readonly SessionIF s;
        private readonly bool cs;

        public AsyncGenTrm1(SessionIF s, bool cs)
        {
            this.s = s;
            this.cs = cs;
        }

        public override void Run2(WorkArgs wa)
        {
            // The raw texts are gathered with PrgSinkDummy.I, so only the import itself reports
            // progress to wa.ps; cs is passed through with two fixed true flags.
            s.Terminologies.Selected.ImportTrn(wa.ps, 
                s.DS.toRawTxts(PrgSinkDummy.I), cs, true, true);
        }

        public override void Error(ComplArgs e)
        {
            D2("error.GenericError", "Terminology generation failed", e);
        }
    }

    partial class GenTrm2
    {
        private readonly ButtonSelection sel;
        private readonly TerminologyIF termi;
        private readonly string fp;
        private readonly SessionIF s;

        public GenTrm2(SessionIF s, TerminologyIF termi, string fp, ButtonSelection sel)
        {
            this.s = s;
            this.fp = fp;
            this.termi = termi;
            this.sel = sel;
        }
    }

    public class AsyncGenTrm2 : BWEventHandlerEmpty
    {
        /// <summary>
        /// Holds the session, terminology, file path and selection, so Run2 only needs to supply
        /// the progress sink.
        /// </summary>
        readonly GenTrm2 d;
        readonly System.Action<ComplArgs> hCFin;

        public AsyncGenTrm2(SessionIF s, TerminologyIF termi, System.Action<ComplArgs> hCFin, string fp, ButtonSelection sel)
        {
            this.hCFin = hCFin;
            this.d = new GenTrm2(s, termi, fp, sel);
        }

        public override void Run2(WorkArgs e)
        {
            this.d.Run(e.ps);
        }

        public override void Error(ComplArgs e)
        {
            // The owner is whichever open form is named "frmMain"; the text is the exception
            // message itself rather than a resource key.
            MessageBox.Show(Application.OpenForms["frmMain"], e.Error.Message, 
                Telvinia.Resources.ExLngTxts.ExlngDefTxt("msgBox.Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public override void Final(ComplArgs e)
        {
            // Hands the completion arguments to the callback given at construction, so the caller
            // can refresh its own state after the run.
            hCFin(e);
        }
    }
}
