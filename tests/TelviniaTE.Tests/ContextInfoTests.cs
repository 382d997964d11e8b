using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telvinia.TE.Client;
using WeifenLuo.WinFormsUI.Docking;
using Telvinia.Component;
using Xunit;

namespace TelviniaTE.Tests
{
    // Context information: files attached to texts, shown as pictures or opened, loaded on first use.
    [Collection("LicData")]
    public class ContextInfoTests
    {
        [Fact]
        public void ImagesAreShownAndProgramsNotStarted()
        {
            Assert.True(ContentStream.IsTypImageS("PNG"));
            Assert.False(ContentStream.IsTypImageS("pdf"));
            Assert.True(ContentStream.IsTypUnsafeS(".exe"));
            Assert.False(ContentStream.IsTypUnsafeS("pdf"));
        }

        [Fact]
        public void ContentIsLoadedOnceOnFirstUse()
        {
            int loads = 0;
            var cs = new ContentStream("png", Stream.Null, 7, "t", "d", id => { loads++; return new MemoryStream(new byte[id]); });
            Assert.Equal(0, loads);
            Assert.Equal(7, cs.Stream.Length);
            Assert.Same(cs.Stream, cs.Stream);
            Assert.Equal(1, loads);
        }

        // a description typed into the expanded context cell is stored as typed when the box is left
        [Fact]
        public void DescriptionIsStoredAsTyped()
        {
            var dgv = new DataGridView();
            foreach (var c in new[] { "title", "datatype", "description", "_hascontent", "id" }) dgv.Columns.Add(c, c);
            dgv.Rows.Add("note", "pdf", "", false, 1);
            var esc = new Telvinia.TE.Forms.ExpandedStreamCell();
            esc.UpdateCell(dgv["title", 0]);
            esc.Controls.Find("rtbDescription", true).Single().Text = "Pump manual";
            esc.ValidateInput();
            Assert.Equal("Pump manual", dgv["description", 0].Value);
        }

        // a PostgreSQL project opened through the main window with its context-information window (shown as frmMain shows
        // it in the styles that have it): a file dropped on it is listed; its row dragged onto a row of the translation
        // grid attaches it; View › Context content lists it for that row and Show Content opens it
        [Fact]
        public void FileDroppedListedAttachedToARowAndOpened()
        {
            string dir = GridMain.NewDir(), fn = Path.Combine(dir, "note.txt"), opened = Path.Combine(dir, "opened");
            File.WriteAllText(fn, "Schaltplan");
            // the desktop's opener, keeping what it was given
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\ncat \"$1\" > " + opened + ".part && mv " + opened + ".part " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
            GridMain.WithDB(m =>
            {
                var ci = (WindowContextInformation)m.field("wndCtxInfo");
                ci.Show((DockPanel)m.field("dockPanelMain"), DockState.Document);
                var dgv = MainWindows.Ctl<DataGridView>(ci, "dgvContextInformation");
                drop(dgv, DataFormats.FileDrop, new[] { fn });
                Assert.Empty(m.Msgs.Ids);
                Assert.Equal(1, dgv.RowCount);
                Assert.Equal("note.txt", dgv["title", 0].Value);

                m.Trn.Show();   // its tab brought to front again
                m.call("HandleClickViewContent", m.Frm, EventArgs.Empty);
                var at = m.Grid.PointToScreen(m.Grid.GetCellDisplayRectangle(m.Tgt, 0, false).Location + new System.Drawing.Size(5, 5));
                drop(m.Grid, WindowContextInformation.DRAG_CONTEXTINFO, new List<int> { (int)dgv["id", 0].Value }, at);
                m.Grid.CurrentCell = m.Grid[m.Tgt, 0];
                var cc = (Control)m.field("wndCtxContent");
                var list = cc.Controls.OfType<SplitContainer>().Single().Panel1.Controls.OfType<DataGridView>().Single();
                MainWindows.Pump(() => list.RowCount > 0);
                Assert.Equal("note.txt", list["Title", 0].Value);
                list.CurrentCell = list["Title", 0];
                UiAnswers.Press(cc.Controls.Find("btnShowContent", true).Single());
                Assert.Empty(m.Msgs.Ids);
                MainWindows.Pump(() => File.Exists(opened));
                Assert.Equal("Schaltplan", File.ReadAllText(opened));
            }, null, ("Pumpe", "pump"));
        }

        // Remove Entry on a file attached to a row, the question about its references answered yes: the entry is gone
        [Fact]
        public void RemovingAnAttachedEntryAnsweredYesRemovesIt()
        {
            string fn = Path.Combine(GridMain.NewDir(), "note.txt");
            File.WriteAllText(fn, "Schaltplan");
            GridMain.WithDB(m =>
            {
                var ci = (WindowContextInformation)m.field("wndCtxInfo");
                ci.Show((DockPanel)m.field("dockPanelMain"), DockState.Document);
                var dgv = MainWindows.Ctl<DataGridView>(ci, "dgvContextInformation");
                drop(dgv, DataFormats.FileDrop, new[] { fn });
                m.Trn.Show();
                var at = m.Grid.PointToScreen(m.Grid.GetCellDisplayRectangle(m.Tgt, 0, false).Location + new System.Drawing.Size(5, 5));
                drop(m.Grid, WindowContextInformation.DRAG_CONTEXTINFO, new List<int> { (int)dgv["id", 0].Value }, at);
                dgv.CurrentCell = dgv["title", 0];
                dgv.ContextMenuStrip.Items["RemoveEntry"].PerformClick();
                Assert.Equal(new[] { "WindowContextInformation.AskDeleteRefs" }, m.Msgs.Ids);
                Assert.Equal(0, dgv.RowCount);
            }, null, ("Pumpe", "pump"));
        }

        private static void drop(Control c, string format, object data, System.Drawing.Point at = default) =>
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] {
                new DragEventArgs(new DataObject(format, data), 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.Link) });
    }
}
