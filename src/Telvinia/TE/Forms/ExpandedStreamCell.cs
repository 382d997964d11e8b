/*
 * Shows and edits one grid row's attachment in an expanded cell editor: the title, type and
 * description boxes mirror the row's "title", "datatype" and "description" cells, and a group box
 * shows the content either as a scrollable picture or, for non-image types, as a button that opens
 * it from a temp file. UpdateCell binds the editor to a cell and can load the row's content
 * through ContextInformation. Open and Delete replace the in-memory stream and set StreamChg.
 * After a yes/no prompt, a pending stream change is stored as one ContentStream, either when
 * ValidateInput runs or when UpdateCell moves to another row or to no cell.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.Forms
{
    public class ExpandedStreamCell : ExpandControl
    {
        /// <summary>
        /// Set by Open and Delete, and cleared when the change is stored or the user declines to
        /// store it. Leaving the row prompts only while it is set.
        /// </summary>
        public bool StreamChg { get; private set; }

        private readonly Label lblTitle = new Label();
        private readonly TextBox txtTitle = new TextBox();
        private readonly TextBox txtType = new TextBox();
        private readonly Label lblType = new Label();
        private readonly Label lblDescription = new Label();
        private readonly RichTextBox rtbDescription = new RichTextBox();
        private readonly GroupBox grpStream = new GroupBox();
        private readonly Button btnDelete = new Button();
        private readonly PictureBox pbxPicture = new PictureBox();
        private readonly Button btnOpen = new Button();
        private readonly Button btnShowContent = new Button();
        private readonly Panel pnlscroll = new Panel();

        private DataGridViewRow dgvRow = null;
        private DataGridViewCell dgvCell = null;
        /// <summary>
        /// Content bytes for the bound row, or null when it has none. It is kept rather than
        /// disposed while shown, because GDI+ needs the stream behind an Image.FromStream image to
        /// stay open.
        /// </summary>
        private MemoryStream stream__ = null;

        public ExpandedStreamCell()
        {
            Initialize();
        }

        /// <summary>
        /// The getter reports true whatever was set. The setter makes the text boxes read-only but
        /// disables the description box and both buttons outright.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return true;
            }

            set
            {
                txtTitle.ReadOnly = value;
                txtType.ReadOnly = value;
                this.rtbDescription.ReadOnly = value;
                this.rtbDescription.Enabled = !value;
                this.btnOpen.Enabled = !value;
                this.btnDelete.Enabled = !value;
            }
        }

        public CtxInfoAbs ContextInformation { get; set; }

        /// <summary>
        /// Places every child control by hand between SuspendLayout and ResumeLayout, so all the
        /// position and size changes lead to a single layout pass at the end.
        /// </summary>
        private void Initialize()
        {
            this.SuspendLayout();
            // Form
            this.lblTitle.Location = new System.Drawing.Point(3, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Title:";

            this.txtTitle.Location = new System.Drawing.Point(6, 22);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(268, 20);
            this.txtTitle.TabIndex = 1;
            this.txtTitle.MaxLength = 255;
            // Both Validated and Leave push the text into the row, and the handler's equality
            // check turns the second call into a no-op.
            this.txtTitle.Validated += this.HandleTitleValidated;
            this.txtTitle.Leave += this.HandleTitleValidated;

            this.lblType.Location = new System.Drawing.Point(3, 45);
            this.lblType.AutoSize = true;
            this.lblType.Name = "lblType";
            this.lblType.TabIndex = 2;
            this.lblType.Text = "Type:";

            this.txtType.Location = new System.Drawing.Point(6, 61);
            this.txtType.MaxLength = 10;
            this.txtType.Name = "txtType";
            this.txtType.Size = new System.Drawing.Size(268, 20);
            this.txtType.TabIndex = 3;
            this.txtType.MaxLength = 255;
            this.txtType.Validated += this.HandleTypeValidated;
            this.txtType.Leave += this.HandleTypeValidated;

            this.lblDescription.Location = new System.Drawing.Point(3, 84);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description:";

            this.rtbDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.rtbDescription.Location = new System.Drawing.Point(6, 100);
            this.rtbDescription.Name = "rtbDescription";
            this.rtbDescription.Size = new System.Drawing.Size(268, 89);
            this.rtbDescription.TabIndex = 5;
            this.rtbDescription.Text = "";
            this.rtbDescription.Validated += this.HandleDescriptionValidated;
            this.rtbDescription.Leave += this.HandleDescriptionValidated;

            this.grpStream.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The group box starts with only the scroll panel; btnShowContent is set up here but
            // added later by RenderStream, which swaps the two by content type.
            this.grpStream.Controls.Add(this.pnlscroll);
            this.btnShowContent.Location = new System.Drawing.Point(12, 30);
            this.btnShowContent.Text = "Show Content";
            this.btnShowContent.Name = "btnShowContent";
            this.btnShowContent.Size = new System.Drawing.Size(100, 23);
            this.btnShowContent.Click += this.HandleShowContentClick;

            this.grpStream.Location = new System.Drawing.Point(280, 6);
            this.grpStream.MinimumSize = new System.Drawing.Size(178, 157);
            this.grpStream.Name = "grpStream";
            this.grpStream.Size = new System.Drawing.Size(178, 157);
            this.grpStream.TabIndex = 6;
            this.grpStream.Text = "Stream";

            this.pnlscroll.Location = new System.Drawing.Point(6, 15);
            this.pnlscroll.Dock = DockStyle.Fill;
            this.pnlscroll.Size = new System.Drawing.Size(166, 132);
            this.pnlscroll.AutoScroll = true;
            this.pnlscroll.Controls.Add(this.pbxPicture);
            this.pbxPicture.Name = "pbxPicture";
            this.pbxPicture.Location = new System.Drawing.Point(0, 0);

            this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOpen.Location = new System.Drawing.Point(287, 167);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(80, 23);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += this.HandleButtonOpenClick;

            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDelete.Location = new System.Drawing.Point(377, 167);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(80, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += this.HandleButtonDeleteClick;

            // Control
            this.Size = new System.Drawing.Size(461, 192);
            this.MinimumSize = new System.Drawing.Size(300, 192);
            this.Controls.Add(this.grpStream);
            this.Controls.Add(this.rtbDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.txtType);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOpen);
            this.Name = "ExpandedStreamCell";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void HandleShowContentClick(Object sender, EventArgs e)
        {
            string tmppath = null;
            try
            {
                // The temp file takes the type as its extension, so "pdf" turns path p into
                // "p.pdf" and the started process can choose a program by extension.
                string path = TempFile.CreateFile();
                tmppath = path + "." + txtType.Text;
                File.Move(path, tmppath);

                using (var fs = new FileStream(tmppath, FileMode.Open))
                {
                    // Needs stream__ to be set; RenderStream shows this button only for a
                    // non-empty stream. Seeking to 0 first matters because earlier reads leave the
                    // position at the end.
                    byte[] bytes = new byte[stream__.Length];
                    stream__.Seek(0, SeekOrigin.Begin);
                    stream__.Read(bytes, 0, (int)stream__.Length);
                    fs.Write(bytes, 0, bytes.Length);

                    fs.Flush();
                    fs.Close();
                }

                // Types that ContentStream flags as unsafe are not started; the user is only told
                // where the file was written, and the file stays there.
                if (ContentStream.IsTypUnsafeS(txtType.Text))
                {
                    ExTEMessageBoxIF.ActiveUIFB.ShowInfo("ContextInformation.UnsafeType", tmppath);
                }
                else
                {
                    using (var proc = new System.Diagnostics.Process
                    {
                        StartInfo = new System.Diagnostics.ProcessStartInfo(tmppath),
                        EnableRaisingEvents = true
                    })
                    {
                        proc.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex);
            }
        }

        private void HandleDescriptionValidated(Object sender, EventArgs e)
        {
            if (dgvRow == null)
            {
                return;
            }

            // Rebuilds the text with Environment.NewLine between lines. For example, lines "a" and
            // "b" give "a" NL "b" NL, and Remove cuts the last NL. With no lines s is "", and the
            // Length check keeps Remove from throwing.
            string[] lines = this.rtbDescription.Lines;
            var a = new System.Text.StringBuilder();
            foreach (string line in lines)
            {
                a.Append(line);
                a.AppendLine();
            }

            string s = a.ToString();
            // remove the eventually appended NL
            if (s.Length > 0)
            {
                s = s.Remove(s.Length - Environment.NewLine.Length);
            }

            // Writes the cell only when the text differs, since this also runs on each Leave and
            // from ValidateInput; ToString needs the cell value to be non-null.
            if (dgvRow.Cells["description"].Value.ToString() == s)
            {
                return;
            }
            dgvRow.Cells["description"].Value = s;
        }

        /// <summary>
        /// Same rule for the "datatype" cell, and for "title" below.
        /// </summary>
        private void HandleTypeValidated(Object sender, EventArgs e)
        {
            if (dgvRow == null)
            {
                return;
            }

            if (dgvRow.Cells["datatype"].Value.ToString() == txtType.Text)
            {
                return;
            }
            dgvRow.Cells["datatype"].Value = txtType.Text;
        }

        private void HandleTitleValidated(Object sender, EventArgs e)
        {
            if (dgvRow == null)
            {
                return;
            }

            if (dgvRow.Cells["title"].Value.ToString() == txtTitle.Text)
            {
                return;
            }
            dgvRow.Cells["title"].Value = txtTitle.Text;
        }

        private void HandleButtonOpenClick(Object sender, EventArgs e)
        {
            string fname = UIForms.ExFileDialog.I.ShowOpen(null);

            if (fname == null) { return; }

            try
            {
                // avoid a lock in file
                Stream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // FileShare.ReadWrite lets a file that another program has open for writing still
                // be read; the bytes are copied into memory and the file is closed, so nothing
                // keeps it open.
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);

                stream__ = new MemoryStream(bytes);

                fs.Close();
                fs = null;

                // The type is the extension without its dot: "scan.JPG" gives "JPG", "a.tar.gz"
                // gives "gz", and a name with no extension gives "".
                txtType.Text = Path.GetExtension(fname).TrimStart(new char[] { '.' });

                // Setting Text raises neither Validated nor Leave, so the handlers are called
                // directly; the file name becomes the title only if no title is set.
                this.HandleTypeValidated(txtType, EventArgs.Empty);
                if (txtTitle.Text.Length == 0)
                {
                    // if no title is set, set the filename as title
                    txtTitle.Text = Path.GetFileName(fname);
                }
                HandleTitleValidated(txtTitle, EventArgs.Empty);

                StreamChg = true;

                RenderStream();
            }
            catch (Exception ex)
            {
                ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex);
            }
        }

        private void HandleButtonDeleteClick(Object sender, EventArgs e)
        {
            // After confirmation the stream is cleared and marked changed, so the next store
            // writes a ContentStream with a null stream.
            if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.Delete", "ExpandedStreamCell.DeleteStream"))
            {
                return;
            }

            stream__ = null;
            StreamChg = true;
            RenderStream();
        }

        /// <summary>
        /// Picks one of three displays: for a missing or empty stream, ErrorImage in the scroll
        /// panel; for a type that ContentStream does not treat as an image, the Show Content
        /// button; otherwise the decoded bytes, or ErrorImage when decoding throws
        /// ArgumentException.
        /// </summary>
        private void RenderStream()
        {
            if (stream__ == null || stream__ == Stream.Null || stream__.Length == 0)
            {
                pbxPicture.Image = pbxPicture.ErrorImage;

                pbxPicture.Size = pbxPicture.Image.Size;

                if (grpStream.Controls.Contains(btnShowContent))
                {
                    grpStream.Controls.Remove(btnShowContent);
                }
                if (!grpStream.Controls.Contains(pnlscroll))
                {
                    grpStream.Controls.Add(pnlscroll);
                }
                return;
            }

            if (!Telvinia.Component.ContentStream.IsTypImageS(txtType.Text))
            {
                if (grpStream.Controls.Contains(pnlscroll))
                {
                    grpStream.Controls.Remove(pnlscroll);
                }
                if (!grpStream.Controls.Contains(btnShowContent))
                {
                    grpStream.Controls.Add(btnShowContent);
                }
                return;
            }

            try
            {
                Image oldImage = pbxPicture.Image;
                // The old image is disposed only after the new one is set, and never when it is
                // ErrorImage, which is shown again later.
                pbxPicture.Image = Image.FromStream(stream__, false, false);
                if (oldImage != null && oldImage != pbxPicture.ErrorImage)
                {
                    oldImage.Dispose();
                }

                pbxPicture.Size = pbxPicture.Image.Size;
            }
            catch (ArgumentException)
            {
                pbxPicture.Image = pbxPicture.ErrorImage;

                pbxPicture.Size = pbxPicture.Image.Size;
            }
            finally
            {
                if (grpStream.Controls.Contains(btnShowContent))
                {
                    grpStream.Controls.Remove(btnShowContent);
                }
                if (!grpStream.Controls.Contains(pnlscroll))
                {
                    grpStream.Controls.Add(pnlscroll);
                }
            }
        }

        /// <summary>
        /// Runs before UpdateCell rebinds, so dgvRow and the text boxes still describe the row
        /// being left. Nothing happens for the same cell or when no change is pending, and moving
        /// to another cell of the same row keeps the change pending. Leaving the row or unbinding
        /// prompts; either answer clears StreamChg, and only yes stores the content under the row's
        /// int "id".
        /// </summary>
        private void CheckStreamChanged(DataGridViewCell cell)
        {
            if (cell == dgvCell || !StreamChg)
            {
                return;
            }

            if (cell == null || cell.OwningRow != dgvRow)
            {
                // cell changed: ask whether to store
                if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("", "ExpandedStreamCell.ChangeStream"))
                {
                    StreamChg = false;
                    return;
                }

                StreamChg = false;
                var contentObj = new Telvinia.Component.ContentStream(txtType.Text, stream__, (int)dgvRow.Cells["id"].Value, txtTitle.Text, rtbDescription.Text, null);
                ContextInformation.StoreContent(contentObj);
            }
        }

        /// <summary>
        /// Commits the editor. While unbound it does nothing; with a pending stream change it
        /// prompts and stores everything as CheckStreamChanged does, and otherwise it pushes the
        /// three text boxes into their row cells.
        /// </summary>
        public override void ValidateInput()
        {
            if (dgvCell == null)
            {
                return;
            }

            if (StreamChg)
            {
                if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("", "ExpandedStreamCell.ChangeStream"))
                {
                    StreamChg = false;
                    return;
                }

                // Store changes!
                StreamChg = false;
                var contentObj = new Telvinia.Component.ContentStream(txtType.Text, stream__, (int)dgvRow.Cells["id"].Value, txtTitle.Text, rtbDescription.Text, null);
                ContextInformation.StoreContent(contentObj);
            }
            else
            {
                HandleDescriptionValidated(rtbDescription, EventArgs.Empty);
                HandleTitleValidated(txtTitle, EventArgs.Empty);
                HandleTypeValidated(txtType, EventArgs.Empty);
            }
        }

        /// <summary>
        /// CheckStreamChanged must run first, while dgvRow is still the old row. A null cell clears
        /// the editor and drops any stream change. Otherwise the text boxes reload on every call
        /// but the stream only when the row changes, so moving within a row keeps unsaved bytes.
        /// </summary>
        public override void UpdateCell(DataGridViewCell cell)
        {
            CheckStreamChanged(cell);
            if (cell == null)
            {
                txtTitle.Text = null;
                txtType.Text = null;
                rtbDescription.Text = "";
                pbxPicture.Image = null;
                pbxPicture.Size = new Size(1, 1);

                stream__ = null;
                StreamChg = false;

                return;
            }

            dgvCell = cell;
            bool streamRefresh = dgvRow != cell.OwningRow;
            dgvRow = cell.OwningRow;
            txtTitle.Text = dgvRow.Cells["title"].Value.ToString();
            txtType.Text = dgvRow.Cells["datatype"].Value.ToString();
            rtbDescription.Text = dgvRow.Cells["description"].Value.ToString();

            // The "_hascontent" flag decides whether to fetch content by the row's int "id"; a
            // result that is not a MemoryStream leaves stream__ null, which RenderStream shows as
            // empty.
            if (streamRefresh && ContextInformation != null && (bool)dgvRow.Cells["_hascontent"].Value)
            {
                this.stream__ = ContextInformation.GetContent((int)dgvRow.Cells["id"].Value).Stream as MemoryStream;
                this.StreamChg = false;
                this.RenderStream();
            }
            else if (streamRefresh)
            {
                this.stream__ = null;
                this.StreamChg = false;
                this.RenderStream();
            }
        }
    }
}
