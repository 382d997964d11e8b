/*
 * Keeps four toggle buttons for bold, italic, underline and flashing in step with one attached
 * TETextBox and applies them to its selection. Assigning TextBox subscribes to the box's caret,
 * selection and Leave events. Caret or selection changes set the buttons from the formats found
 * there, and Leave clears the buttons and drops the subscriptions. A click, or setting one of the
 * matching properties, builds a single format from all four button states, clears the selection's
 * existing format and inserts the new one. Flashing is a background colour, not a font style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Forms.Properties;
using System.Linq;

namespace Telvinia.TE.Forms
{
    public class WinCCFlexToolbar : ToolStrip
    {
        #region Members
        
        /// <summary>
        /// The attached box; while it is null the buttons change nothing.
        /// </summary>
        private TETextBox textbox_;

        private readonly ToolStripButton tsbtnBold = new ToolStripButton();
        private readonly ToolStripButton tsbtnItalic = new ToolStripButton();
        private readonly ToolStripButton tsbtnUnderline = new ToolStripButton();
        private readonly ToolStripButton tsbtnFlash = new ToolStripButton();

        #endregion



        #region .ctor

        public WinCCFlexToolbar()
        {
            ImageScalingSize = new Size(24, 24);
            Items.AddRange(new ToolStripItem[] {
            this.tsbtnBold,
            this.tsbtnItalic,
            this.tsbtnUnderline,
            this.tsbtnFlash});
            this.Size = new System.Drawing.Size(122, 31);
            // With CheckOnClick the button flips Checked before Click is raised, so the shared
            // handler sees the new state.
            this.tsbtnBold.CheckOnClick = true;
            this.tsbtnBold.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbtnBold.Image = Properties.Resources.ImageBold24;
            // Magenta pixels in the button images are drawn transparent.
            this.tsbtnBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnBold.Name = "tsbtnBold";
            this.tsbtnBold.Size = new System.Drawing.Size(28, 28);
            // All four buttons share one handler, which reads every button's state rather than
            // only the clicked one.
            this.tsbtnBold.Click += this.HandleFormatTextSelection;
            this.tsbtnItalic.CheckOnClick = true;
            this.tsbtnItalic.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbtnItalic.Image = Properties.Resources.ImageItalic24;
            this.tsbtnItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnItalic.Name = "tsbtnItalic";
            this.tsbtnItalic.Size = new System.Drawing.Size(28, 28);
            this.tsbtnItalic.Click += this.HandleFormatTextSelection;
            this.tsbtnUnderline.CheckOnClick = true;
            this.tsbtnUnderline.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbtnUnderline.Image = Properties.Resources.ImageUnderline24;
            this.tsbtnUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnUnderline.Name = "tsbtnUnderline";
            this.tsbtnUnderline.Size = new System.Drawing.Size(28, 28);
            this.tsbtnUnderline.Click += this.HandleFormatTextSelection;
            this.tsbtnFlash.CheckOnClick = true;
            this.tsbtnFlash.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbtnFlash.Image = Properties.Resources.ImageFlashing24;
            this.tsbtnFlash.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnFlash.Name = "tsbtnFlash";
            this.tsbtnFlash.Size = new System.Drawing.Size(28, 28);
            this.tsbtnFlash.Click += this.HandleFormatTextSelection;
        }

        #endregion

        #region Properties

        public TETextBox TextBox
        {
            get
            {
                return textbox_;
            }
            set
            {
                // Before switching to another box the toolbar stops listening to the old one.
                if (value != textbox_ && textbox_ != null)
                {
                    textbox_.Leave -= this.HandleEditControlLeave;
                    textbox_.CaretChanged -= this.HandleEditContextChanged;
                    textbox_.SelectionChanged -= this.HandleEditContextChanged;
                }
                textbox_ = value;
                // A null value leaves the toolbar detached.
                if (value != null)
                {
                    textbox_.CaretChanged += this.HandleEditContextChanged;
                    textbox_.SelectionChanged += this.HandleEditContextChanged;
                    textbox_.Leave += this.HandleEditControlLeave;

                }
            }
        }
        public bool Bold
        {
            get
            {
                return this.tsbtnBold.Checked;
            }
            set
            {
                // Setting the property formats the current selection at once, like a click;
                // HandleEditContextChanged sets Checked directly and so only updates the buttons.
                this.tsbtnBold.Checked = value;
                this.HandleFormatTextSelection(this, EventArgs.Empty);
            }
        }
        public bool Italic
        {
            get
            {
                return this.tsbtnItalic.Checked;
            }
            set
            {
                this.tsbtnItalic.Checked = value;
                this.HandleFormatTextSelection(this, EventArgs.Empty);
            }
        }
        public bool Underline
        {
            get
            {
                return this.tsbtnUnderline.Checked;
            }
            set
            {
                this.tsbtnUnderline.Checked = value;
                this.HandleFormatTextSelection(this, EventArgs.Empty);
            }
        }
        public bool Flashing
        {
            get
            {
                return this.tsbtnFlash.Checked;
            }
            set
            {
                this.tsbtnFlash.Checked = value;
                this.HandleFormatTextSelection(this, EventArgs.Empty);
            }
        }

        #endregion

        #region handling
        private void HandleFormatTextSelection(object sender, EventArgs e)
        {
            if (textbox_ == null)
            {
                return;
            }

            DocumentIF doc = textbox_.Document;
            // The background stays the default one unless flashing is on.
            Color bg = doc.DefaultFormat.BgColor;
            FontStyle fs = FontStyle.Regular;
            bool apply = false;

            // Without a selection the toggled button state is kept, but nothing is formatted.
            if (!doc.HasSelected)
            {
                return;
            }

            // The styles add up; for example, bold and underline checked give FontStyle.Bold |
            // FontStyle.Underline.
            if (this.tsbtnBold.Checked)
            {
                fs |= FontStyle.Bold;
                apply = true;
            }

            if (this.tsbtnItalic.Checked)
            {
                fs |= FontStyle.Italic;
                apply = true;
            }

            if (this.tsbtnUnderline.Checked)
            {
                fs |= FontStyle.Underline;
                apply = true;
            }

            if (this.tsbtnFlash.Checked)
            {
                bg = TextParserBase.FLASHCOLOR;
                apply = true;
            }

            DocPosAbs start = doc.SelectionStart;
            int len = doc.SelectionLength;
            // Images in the selection are not counted. A selection of 5 positions holding 2 images
            // is formatted over 3 positions from start, and a selection of images only is left
            // alone.
            if ( doc.SelectionHasImage )
            {
                len -= doc.GetImages(start, len).Count;
                if (0>=len)
                {
                    return;
                }
            }
            // The old format is always cleared, so with no button checked the selection falls back
            // to the default format.
            doc.ClearFormat(start, len);
            if (apply)
            {
                // Font name and size come from the default format, so a formatted range keeps the
                // default family and size and changes only its style.
                Font font2 = new Font(doc.DefaultFormat.Font.Name, doc.DefaultFormat.Font.Size, fs);
                doc.Insert(start, len, new FormatInformation(font2, doc.DefaultFormat.FgColor, bg));
            }
        }

        
        private void HandleEditContextChanged(object sender, EventArgs e)
        {
            TETextBox eb = sender as TETextBox;
            if (eb == null)
            {
                return;
            }

            // With a selection, every format in it is checked; otherwise only the format at the
            // caret is checked.
            FormatInformation[] fs = eb.Document.HasSelected ? eb.Document.GetFormats(eb.Document.SelectionStart, eb.Document.SelectionEnd)
                                                             : eb.Document.GetFormatAt(eb.CaretPosition);

            // A button is checked if any format has the attribute, so a partly bold selection
            // shows Bold checked.
            this.tsbtnBold.Checked = fs.Any(p => p.Font.Bold);
            // Flashing is recognised by an exact match of the background with FLASHCOLOR.
            this.tsbtnFlash.Checked = fs.Any(p => p.BgColor == TextParserBase.FLASHCOLOR);
            this.tsbtnItalic.Checked = fs.Any(p => p.Font.Italic);
            this.tsbtnUnderline.Checked = fs.Any(p => p.Font.Underline);
        }

        private void HandleEditControlLeave(object sender, EventArgs e)
        {
            TETextBox eb = sender as TETextBox;
            if (eb == null)
            {
                return;
            }
            // All four buttons are cleared when focus leaves the box.
            this.tsbtnFlash.Checked = this.tsbtnItalic.Checked = this.tsbtnUnderline.Checked = this.tsbtnBold.Checked = false;
            // From here on the buttons do not follow this box until it is assigned to TextBox
            // again; textbox_ still refers to it, so clicks still format its selection.
            eb.CaretChanged -= this.HandleEditContextChanged;
            eb.SelectionChanged -= this.HandleEditContextChanged;
            eb.Leave -= this.HandleEditControlLeave;
        }
        #endregion
    }
}
