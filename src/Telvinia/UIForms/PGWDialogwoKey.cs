using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Component;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Runs a job on its BGW behind a modal progress dialog titled with the text given: the bar and the line
    /// below it follow the job's PrgSinkIF (Reset/Index/SetTxt); Cancel asks the job to stop (CancellationPending).
    /// When the job ends, its handler gets Error or Success, then Final, and the dialog closes.
    /// </summary>
    public class PGWDialogwoKey : ProgressWorkerBase
    {
        private Form dlg;
        private Label lbl;
        private ProgressBar bar;

        public PGWDialogwoKey(BWEventHandlerBase bwe, string t) : base(bwe, t)
        {
        }

        /// <summary>The job ended without error and was not cancelled.</summary>
        public bool Success { get; private set; }

        public void DoWorkerAndWait()
        {
            DoWorkerAndWait(true);
        }

        public override void DoWorkerAndWait(bool cancancel, bool shownospecificprogress)
        {
            lbl = new Label() { Dock = DockStyle.Top, Height = 40, Text = Txt };
            bar = new ProgressBar() { Dock = DockStyle.Top, Style = shownospecificprogress ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous };
            var btn = new Button() { Name = "btnCancel", Text = "Cancel", Dock = DockStyle.Bottom, Visible = cancancel };
            btn.Click += (o, e) => { if (bw.WorkerSupportsCancellation) bw.CancelAsync(); };
            using (dlg = new Form()
            {
                Text = Txt,
                ClientSize = new Size(400, 100),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                ControlBox = false,
                ShowInTaskbar = false,
                Padding = new Padding(10),
            })
            {
                dlg.Controls.Add(btn);
                dlg.Controls.Add(bar);
                dlg.Controls.Add(lbl);
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = cancancel;
                bw.ProgressChanged += hPrg;
                dlg.Shown += (o, e) => bw.RunWorkerAsync();
                dlg.ShowDialog();
                bw.ProgressChanged -= hPrg;
            }
        }

        private void hPrg(object o, ProgressChangedEventArgs e)
        {
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, e.ProgressPercentage));
            if (e.UserState is string s)
                lbl.Text = s;
        }

        protected override void hCmpl(object o, RunWorkerCompletedEventArgs e)
        {
            Cancelled = e.Cancelled || bw.CancellationPending;
            Success = e.Error == null && !Cancelled;
            var ca = new ComplArgs(e);
            try
            {
                if (e.Error != null)
                    bwe.Error(ca);
                else if (!Cancelled)
                    bwe.Success(ca);
                bwe.Final(ca);
            }
            finally
            {
                dlg.Close();
            }
        }
    }
}
