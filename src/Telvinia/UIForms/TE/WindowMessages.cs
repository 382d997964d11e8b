/*
 * Shows a read-only, scrollable, non-wrapping log of timestamped messages in a dockable window.
 * AddMessage can be called from any thread: it marshals the append onto the UI thread when needed.
 * The window reports no context types, cannot be activated, and ignores observer updates and
 * language changes.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Forms;
using System;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE {
    public class WindowMessages : Window {
        readonly TextBox tb;

        public WindowMessages(SessionIF session)
            : base(session, "WindowMessages") {
            Icon = global::Telvinia.Resources.Resources.IconWindowExpanded;
            tb = new TextBox {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
            };

            this.Controls.Add(tb);
        }
        public override bool CanActivate {
            get {
                return false;
            }
        }
        public override ContextTypes ContextTypes {
            get {
                return ContextTypes.None;
            }
        }

        public void Clear() {
            tb.Clear();
        }
        protected override void UpdateLanguage() {
        }

        public void AddMessage(String text) {
            // Calls from a worker thread go through Invoke, which blocks until the UI thread has
            // appended the text.
            if (InvokeRequired) {
                this.Invoke(new Action(() => { tb.Text += FormatMsg(text); }));
            } else {
                tb.Text += FormatMsg(text);
            }
        }

        private String FormatMsg(string text) {
            // Produces "[timestamp]text" plus CRLF, with the timestamp in the general "G" pattern
            // of the current UI language culture.
            return S.exFmt("[{0}]{1}\r\n", DateTime.Now.ToString("G", (System.Globalization.CultureInfo)ExtLanguageText.getCurrentCulture(LanguageTexts.DefaultTexts)), text);
        }

        public override void Update(string name, WindowInfo info, params object[] data) {
        }
    }
}
