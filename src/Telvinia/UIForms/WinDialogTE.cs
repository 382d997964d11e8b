/*
 * Wraps any editing control in a modal dialog and reports whether the user accepted it. The static
 * factories find the owner form from a caller control and choose a title, which can be plain,
 * translated from a key, or the designer default. They then build the dialog, and the exShow
 * variants also run ShowDialog and return ResultOK. The constructor adds the panel and sizes the
 * window. After that, the key and closing handlers decide the result: Enter sets OK, Escape sets
 * Cancel, and hclosing refuses to close on OK until the validity callback gv returns true.
 */
using Telvinia.Data.Base;
using System;
using Telvinia.Resources;
using Telvinia.Component;
using System.Linq;

namespace Telvinia.UIForms
{
    public class WinDialogTE : System.Windows.Forms.Form
    {
        public WinDialogTE()
            : this(null, null, null, null, false)
        {
        }

        public static WinDialogTE exCreateNonTE(System.Windows.Forms.Control w, FrmBaseIF c, string title = null)
        {
            // Validity is read from c.Valid each time the dialog tries to close, not once when the
            // dialog is created.
            return exCreateNonTE(w, c, () => c.Valid, title);
        }

        public static WinDialogTE exCreateNonTE(System.Windows.Forms.Control w, FrmBaseIF c, Func<bool> gv, string title = null)
        {
            // FindForm gets the form that contains w, and the dialog stores it in win; with no w
            // this is null. The title is used as given, without translation.
            WinDialogTE win = new WinDialogTE(w?.FindForm(), c as System.Windows.Forms.Control, gv);
            win.Text = title ?? win.Text;
            return win;
        }

        public static WinDialogTE exCreate(System.Windows.Forms.Control w, FrmBaseIF c)
        {
            // The title key is the last dot-separated part of the panel's type name, so a panel of
            // type Ns.Ui.OrderPanel gives OrderPanel.
            return exCreate(w, c, c.GetType().ToString().Split('.').Last());
        }

        public static WinDialogTE exCreate(System.Windows.Forms.Control w, FrmBaseIF c, string titlekey)
        {
            return exCreate(w, c as System.Windows.Forms.Control, () => c.Valid, titlekey);
        }

        public static WinDialogTE exCreate(System.Windows.Forms.Control c, Func<bool> gv, string titlekey)
        {
            return exCreate(null, c, gv, titlekey);
        }

        public static WinDialogTE exCreate(System.Windows.Forms.Control w, System.Windows.Forms.Control c, Func<bool> gv, string titlekey)
        {
            string title = ExLngTxts.ExlngDefTxt(titlekey);
            WinDialogTE win = new WinDialogTE(w?.FindForm(), c, gv, title);
            // Localize runs after construction and sets Text from the panel's type name, so the
            // title from the key is set again after it. It needs a non-null panel because it reads c's type.
            win.Localize();
            win.Text = title;
            return win;
        }

        public static bool exShowNonTE(System.Windows.Forms.Control w, FrmBaseIF c, string title)
        {
            WinDialogTE win = exCreateNonTE(w, c, title);
            // ShowDialog blocks until the dialog closes, and ResultOK then reports the
            // DialogResult that the key handler left.
            win.ShowDialog();
            return win.ResultOK;
        }

        public static bool exShowKey(System.Windows.Forms.Control w, FrmBaseIF c, string titlekey)
        {
            WinDialogTE win = exCreate(w, c, titlekey);
            win.ShowDialog();
            return win.ResultOK;
        }

        public static bool exShow(System.Windows.Forms.Control c, Func<bool> gv, bool resizable = false)
        {
            return exShow(null, c, gv, resizable);
        }

        public static bool exShow(System.Windows.Forms.Control w, FrmBaseIF c, bool resizable = false)
        {
            return exShow(w, c as System.Windows.Forms.Control, () => c.Valid, resizable);
        }

        public static bool exShow(System.Windows.Forms.Control w, System.Windows.Forms.Control c, Func<bool> gv, bool resizable = false)
        {
            // No title is passed, so the caption stays the designer text.
            WinDialogTE win = new WinDialogTE(w?.FindForm(), c, gv, null, resizable);
            win.ShowDialog();
            return win.ResultOK;
        }

        public void Localize()
        {
            string txtkey = c.GetType().ToString().exSplit('.').Last();
            ExLngTxts.LocalizeControl(this, txtkey);
            this.Text = LanguageTexts.DefaultTexts.GetText2(txtkey, txtkey);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

private bool gvRep() { return true; }
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);
        private IntPtr hIcon = IntPtr.Zero;
        private readonly Func<bool> gv;
        private readonly System.Windows.Forms.Control c;
        private readonly System.Windows.Forms.IWin32Window win;

        public WinDialogTE(System.Windows.Forms.Form win,
                           System.Windows.Forms.Control c,
                           Func<bool> gv,
                           string title = null,
                           bool resizable = false)
        {
            this.KeyPreview = true;
            this.KeyDown += (o, e) =>
            {
            };
            // Without a callback, gvRep treats every input as valid, so Enter always closes the
            // dialog.
            this.gv = gv ?? gvRep;
            this.c = c ?? null;
            this.win = win;
            // InitializeComponent runs before the size and border settings, so its designer values
            // do not overwrite them.
            InitializeComponent();
            this.MaximizeBox = resizable;
            this.SizeGripStyle = resizable
                ? System.Windows.Forms.SizeGripStyle.Show
                : System.Windows.Forms.SizeGripStyle.Hide;

            // A resizable dialog starts at the panel's size and docks the panel to fill, so the
            // panel stretches with the window. Otherwise GrowAndShrink fits the form around the
            // panel and the user cannot resize it.
            if (resizable)
            {
                if (this.c != null)
                {
                    this.ClientSize = this.c.Size;
                    this.c.Dock = System.Windows.Forms.DockStyle.Fill;
                }
            }
            else
            {
                this.AutoSize = true;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            }
            this.Text = title ?? this.Text;
            this.ShowIcon = false;
            this.hIcon = Resources.Resources.ImageTELogo.GetHicon();
            this.Icon = System.Drawing.Icon.FromHandle(this.hIcon);
            if (this.c != null)
            {
                this.Controls.Add(this.c);
                // The client area takes the panel's size so the window opens exactly around it.
                this.ClientSize = this.c.Size;
            }
            // KeyPreview lets the form see key presses before the focused child control does, so
            // Enter and Escape work from any field.
            this.KeyPreview = true;
            this.KeyPress += hKeyPress;
            this.FormClosing += hclosing;
        }

        private void hclosing(object o, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing goes ahead on Windows shutdown, when the owner closes, on a title-bar close
            // with no result, or when the result is Cancel. Otherwise, for example after Enter
            // sets OK, gv() decides: false cancels the close and keeps the dialog open for
            // correction.
            e.Cancel = (e.CloseReason != System.Windows.Forms.CloseReason.WindowsShutDown)
                    && (e.CloseReason != System.Windows.Forms.CloseReason.FormOwnerClosing)
                    && !XCLosing(e)
                    && !(ResultCancel || gv());
        }

        private void hKeyPress(object o, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Character 27 is Escape; a Cancel result lets hclosing close without validation.
            if (e.KeyChar == 27)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
                return;
            }
            // Character 13 is Enter; an OK result makes hclosing call gv before the close is
            // allowed.
            if (e.KeyChar == 13)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }
        public bool XCLosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            // True for a close from the title-bar button or system menu, where no key handler has
            // set a result. Such a close skips validation and leaves ResultOK false.
            return (DialogResult == System.Windows.Forms.DialogResult.None) && (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing);
        }
        /// <summary>
        /// Read after ShowDialog returns; within this class, only Enter sets the OK result.
        /// </summary>
        public bool ResultOK { get { return this.DialogResult == System.Windows.Forms.DialogResult.OK; } }
        public bool ResultCancel { get { return this.DialogResult == System.Windows.Forms.DialogResult.Cancel; } }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (hIcon != IntPtr.Zero)
            {
                DestroyIcon(hIcon);
                hIcon = IntPtr.Zero;
            }
        }

        private System.ComponentModel.IContainer components = null;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WinDialogTE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.MinimizeBox = false;
            this.Name = "WinDialogTE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WinDialogTE";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
