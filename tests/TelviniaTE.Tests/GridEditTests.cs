using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Xunit;

namespace TelviniaTE.Tests
{
    // Editing jobs of the translation grid (WindowTranslation) as frmMain joins them: bulk operations of the menus
    // on the selected rows, edit states and flags, the clipboard over several cells, the expanded editor. The main
    // window as Program.Main makes it, a WinCC 7 text library opened as File › Open opens it, the message boxes
    // recorded; all on the tests' one UI thread (UiAnswers.Run).
    [Collection("LicData")]
    public class GridEditTests
    {
        // File › Open of a WinCC 7 text library of the rows given (TextId, German, English)
        private static void withFile(string rows, Action<GridMain> job, UiAnswers ui = null)
        {
            string fn = GridMain.TextLibrary(rows);
            GridMain.Run(Path.GetDirectoryName(fn), m => m.call("OpenFile", fn), job, ui);
        }

        // File › Open of a file of the text given; job gets its name
        private static void withFile(string name, string text, Action<GridMain, string> job, UiAnswers ui = null)
        {
            string fn = Path.Combine(GridMain.NewDir(), name);
            File.WriteAllText(fn, text);
            GridMain.Run(Path.GetDirectoryName(fn), m => m.call("OpenFile", fn), m => job(m, fn), ui);
        }

        private static void withDB(Action<GridMain> job, params (string, string)[] rows) => GridMain.WithDB(job, null, rows);

        [System.Runtime.InteropServices.DllImport("libX11")] private static extern IntPtr XOpenDisplay(string name);
        [System.Runtime.InteropServices.DllImport("libX11")] private static extern int XSetInputFocus(IntPtr dpy, IntPtr w, int revert, IntPtr time);
        [System.Runtime.InteropServices.DllImport("libX11")] private static extern int XCloseDisplay(IntPtr dpy);
        private static void pump(Func<bool> until)
        {
            for (int i = 0; i < 200 && !until(); i++) { Application.DoEvents(); Thread.Sleep(25); }
        }

        [Fact]
        public void UpperCasingChangesTheTargetsOfTheShownRows() => withFile("1\tHallo\thello\r\n2\tWelt\tworld\r\n3\tStop\tstop\r\n", m =>
        {
            int tgt = m.Tgt;
            m.Grid.CurrentCell = m.Grid[tgt, 0];
            var item = m.Item("mnuFormatTextUpperCasing");
            Assert.True(item.Enabled);
            item.PerformClick();
            Assert.Equal(new object[] { "HELLO", "WORLD", "STOP" }, m.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[tgt].Value));
            Assert.Equal(new[] { "info.AskFormatAll" }, m.Msgs.Ids); // answered Yes
        });

        private static bool key(GridMain m, Keys k) => (bool)typeof(WindowTranslation).GetMethod("HandleKeyCmdPressed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m.Trn, new object[] { k });

        // a click on the edit state cell of a DB's row opens the edit states' context menu; the flag keys toggle flags
        [Fact]
        public void EditStateFromTheContextMenuAndFlagsFromTheKeys() => withDB(m =>
        {
            Cul en = m.Session.DS.EffTgtCul;
            int es = m.Grid.Columns[en.getColNameES()].Index, fl = m.Grid.Columns[en.getColNameFlags()].Index;
            m.Grid.CurrentCell = m.Grid[es, 0];
            typeof(WindowTranslation).GetMethod("HandleGridTranslationsCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m.Trn, new object[] { m.Grid, new DataGridViewCellEventArgs(es, 0) });
            var cm = (ContextMenuStrip)typeof(WindowTranslation).GetField("mnuContextEditState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.Trn);
            Assert.True(cm.Visible);
            cm.Items[nameof(EditState.Translated)].PerformClick();
            cm.Close();
            m.Grid.CurrentCell = m.Grid[fl, 0];
            Assert.True(key(m, Keys.D3));
            m.Grid.CurrentCell = m.Grid[es, 1];
            var db = new PostgreSQLDataSource(null, m.Session.TEMaster, ((DSDBIF)m.Session.DS).DatabaseName); // as stored
            db.Open(false, PrgSinkDummy.I);
            DataRow row = db.GetTranslations(PrgSinkDummy.I).Rows[0];
            Assert.Equal((EditState.Translated, 8L), (row.getEditState(en), row.getFlags(en)));
            db.Close();
            Assert.Empty(m.Msgs.Ids);
        }, ("Hallo", "Hello"), ("Welt", "World"));

        private static void click(GridMain m, string item) { Assert.True(m.Item(item).Enabled, item + " is off"); m.Item(item).PerformClick(); }

        // Edit › Copy of two target cells gives their texts as CSV (ExDataObject); Cut takes one cell's text, Paste puts it in another
        [Fact]
        public void CopyOfSeveralCellsCutAndPaste() => withFile("1\tHallo\thello\r\n2\tWelt\tworld, wide\r\n3\tStop\tstop\r\n", m =>
        {
            int tgt = m.Tgt;
            m.Grid.Focus();
            m.Grid.CurrentCell = m.Grid[tgt, 0];
            m.Grid[tgt, 1].Selected = true;
            click(m, "mnuEditCopy");
            IDataObject copied = Clipboard.GetDataObject();
            Assert.Equal("hello\r\n\"world, wide\"", copied.GetData(DataFormats.CommaSeparatedValue));
            Assert.StartsWith(@"{\rtf", (string)copied.GetData(DataFormats.Rtf));
            m.Grid.CurrentCell = m.Grid[tgt, 2];
            click(m, "mnuEditCut");
            m.Grid.CurrentCell = m.Grid[tgt, 0];
            click(m, "mnuEditPaste");
            m.Grid.CurrentCell = m.Grid[tgt, 1];
            Assert.Equal(new object[] { "stop", "world, wide", "" }, m.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[tgt].Value));
            Assert.Equal(new object[] { "stop", "world, wide", "" }, m.Session.DS.Tbl.Rows.Cast<DataRow>().Select(r => r[tgt]));
            Assert.Empty(m.Msgs.Ids);
        });

        // View › Expanded cell shows the current row in the editor above the grid; text typed there goes into the row's
        // target when the editor moves to another row
        [Fact]
        public void ExpandedEditorEditsTheCurrentRowsTarget() => withFile("1\tHallo\thello\r\n2\tWelt\tworld\r\n", m =>
        {
            var exp = (WindowExpanded)m.field("wndExp");
            if (!exp.IsHidden)
                click(m, "mnuViewExpandCell"); // the default layout shows it: off, then on again
            click(m, "mnuViewExpandCell");
            Assert.False(exp.IsHidden);
            int tgt = m.Tgt;
            m.Grid.CurrentCell = m.Grid[tgt, 1];
            TETextBox tb = Assert.IsType<ExpandedCell>(exp.Controls.OfType<ExpandControl>().Single()).TETBTgt;
            Assert.Equal("world", tb.GetData());
            tb.Focus();
            tb.CaretPosition = DocPosFac.Create(0, 5);
            foreach (char c in " wide")
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb.TextArea, new object[] { new KeyPressEventArgs(c) });
            // Ctrl+PageUp, the editor's key for the previous record, takes the text into the row
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb.TextArea, new object[] { new KeyEventArgs(Keys.Control | Keys.PageUp) });
            Assert.Equal(0, m.Grid.CurrentCell.RowIndex);
            pump(() => m.Session.DS.Tbl.Rows[1][tgt] as string == "world wide" && tb.GetData() == "hello");
            Assert.Equal("hello", tb.GetData());
            Assert.Equal("world wide", m.Grid[tgt, 1].Value);
            Assert.Equal("world wide", m.Session.DS.Tbl.Rows[1][tgt]);
            Assert.Empty(m.Msgs.Ids);
        });

        // opened in a licensed style (Extended, as the licence check sets it; its layout shows the term and TM windows too)
        // the first row keeps its target, and the expanded editor shows it
        [Fact]
        public void OpeningInALicensedStyleKeepsTheFirstRowsTarget()
        {
            string fn = GridMain.TextLibrary("1\tPumpe an\tPump running\r\n2\tWelt\tworld\r\n");
            GridMain.Run(Path.GetDirectoryName(fn), m =>
            {
                LicData.I.ExtendPrgStyle(new uint[] { 0, 0, 0, 0, 0, 0, 0, 0, (uint)EnumPrgStyle.TeExt });
                m.call("OpenFile", fn);
            }, m =>
            {
                Assert.Equal(new object[] { "Pump running", "world" }, m.Session.DS.Tbl.Rows.Cast<DataRow>().Select(r => r[m.Tgt]));
                Assert.Equal("Pump running", ((ExpandedCell)m.Trn.GetExpandControl()).TETBTgt.GetData());
            });
        }

        // File › Properties swaps source and target language: the editor shows the new target, and File › Close writes
        // nothing (it asks nothing of unsaved changes)
        [Fact]
        public void CloseAfterAPropertiesSwapWritesNothing() => withFile("1\tPumpe an\tPump running\r\n", m =>
        {
            click(m, "mnuFileProperties");
            Assert.Equal("Pumpe an", ((ExpandedCell)m.Trn.GetExpandControl()).TETBTgt.GetData());
            click(m, "mnuFileClose");
            Assert.Equal(new[] { "frmMain.LicNotValid" }, m.Msgs.Ids); // basic style Te: the licence's note after the properties
        }, new UiAnswers().Form<Telvinia.UIForms.TE.frmProperties>(f =>
        {
            ((ComboBox)f.Controls.Find("cbxSourceLanguage1", true)[0]).SelectedIndex = 1; // English
            ((ComboBox)f.Controls.Find("cbxTargetLanguage", true)[0]).SelectedIndex = 0; // German
            UiAnswers.Ok(f);
        }));

        // a WinCC flexible text export with a length line, target highlighting by length info set in File › Properties: the
        // expanded editor follows each row made current with its source, target and the limit, whose texts format in English and German
        [Fact]
        public void LengthInfoHighlightingShowsEachRowsLimitInTheExpandedEditor() => withFile("flex.txt", "$_Languages;\r\n7(1) German;9(1) English\r\n"
            + "$_Typ;\r\n//$_Export Texte\r\n//Maximum text length: 20 characters\r\nPumpe an;Pump on\r\nVentil zu;\r\nMotor aus;Motor off\r\n", (m, fn) =>
        {
            click(m, "mnuFileProperties");
            var ex = (ExpandedCell)m.Trn.GetExpandControl();
            var srcs = (Dictionary<string, TETextBox>)typeof(ExpandedCell).GetProperty("TETBSrcs", priv).GetValue(ex);
            foreach (var (r, src, tgt) in new[] { (1, "Ventil zu", ""), (2, "Motor aus", "Motor off"), (0, "Pumpe an", "Pump on") })
            {
                m.Grid.CurrentCell = m.Grid[m.Tgt, r];
                Application.DoEvents();
                Assert.Equal(src, srcs.Values.Single().GetData());
                Assert.Equal(tgt, ex.TETBTgt.GetData());
                Assert.Equal(20, ex.TETBTgt.LengthInfo.MaxChars);
            }
            Assert.Equal("Maximale Anzahl Zeichen: 20", string.Format("ExpandedCell.MaxChars".ExlngDefTxtDE(), 20));
            Assert.Equal("Maximum lines: 2", string.Format("ExpandedCell.MaxLines".ExlngDefTxtEN(), 2));
        }, new UiAnswers().Form<Telvinia.UIForms.TE.frmProperties>(f =>
        {
            f.EnableTargetHighlighting = true;
            f.HighlightMode = HighlightMode.LengthInfo;
            UiAnswers.Ok(f);
        }));

        // text typed in the expanded editor goes into its row when another row of the grid is clicked (the click takes
        // the focus, then moves the current cell)
        [Fact]
        public void ExpandedEditorHandsOnItsTextWhenAnotherRowIsClicked() => withFile("1\tHallo\thello\r\n2\tWelt\tworld\r\n", m =>
        {
            int tgt = m.Tgt;
            m.Grid.CurrentCell = m.Grid[tgt, 1];
            TETextBox tb = ((ExpandedCell)m.Trn.GetExpandControl()).TETBTgt;
            tb.Focus();
            tb.CaretPosition = DocPosFac.Create(0, 5);
            typeof(Control).GetMethod("OnKeyPress", priv).Invoke(tb.TextArea, new object[] { new KeyPressEventArgs('!') });
            var cell = m.Grid.GetCellDisplayRectangle(tgt, 0, false);
            m.Grid.Focus();
            typeof(Control).GetMethod("OnMouseDown", priv).Invoke(m.Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0) });
            Assert.Equal(0, m.Grid.CurrentCell.RowIndex);
            pump(() => m.Session.DS.Tbl.Rows[1][tgt] as string == "world!" && tb.GetData() == "hello");
            Assert.Equal(new object[] { "hello", "world!" }, m.Session.DS.Tbl.Rows.Cast<DataRow>().Select(r => r[tgt]));
            Assert.Equal("hello", tb.GetData());
        });

        // a WinCC VF file (a font per language and text): German in Arial, English in Tahoma
        private const string vf = "[Header]\r\nVersion;7\r\n[Languages]\r\nGerman;1031\r\nEnglish;1033\r\n[Pictures]\r\nt.pdl\r\n[Picture: t.pdl]\r\n"
            + "Object;Type;German;FontName;FontSize;Bold;Italic;Underline;English;FontName;FontSize;Bold;Italic;Underline\r\n"
            + "Text1;S;Hallo;Arial;10;False;False;False;Hello;Tahoma;10;False;False;False\r\n"
            + "Text2;S;Welt;Arial;10;False;False;False;World;Tahoma;10;False;False;False\r\n[EndPicture]\r\n";

        private static readonly BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;

        // answers the next font dialog (Mono's dialog form holds it as "owner") with OK
        private static void fontDialogOk()
        {
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (o, e) =>
            {
                var fd = Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().GetField("owner", priv)?.GetValue(f)).OfType<FontDialog>().FirstOrDefault();
                if (fd == null) return;
                t.Dispose();
                ((Button)typeof(FontDialog).GetField("okButton", priv).GetValue(fd)).PerformClick();
            };
            t.Start();
        }

        // Edit › Change fonts asks, shows the font dialog and, for a licensed target language, sets the font of the
        // target in every text of a WinCC VF file (AsyncFntChg, run here behind the check as the item runs it)
        [Fact]
        public void ChangeFontsSetsTheTargetFontOfAWinCCVFFile() => withFile("t.txt", vf, (m, fn) =>
        {
            fontDialogOk();
            click(m, "mnuEditChangeFonts");
            Assert.Equal(new[] { "info.AskChangeFileFont" }, m.Msgs.Ids);
            Assert.Contains("Hello;Tahoma;10", File.ReadAllText(fn)); // basic style Te: no licensed language
            new PGWDialogwKey(new AsyncFntChg(m.Session, new FontSimpleEx("Verdana", 10)), "progress.ChangeFonts").DoWorkerAndWait(false);
            string all = File.ReadAllText(fn);
            Assert.Contains("Text1;S;Hallo;Arial;10;False;False;False;Hello;Verdana;10", all);
            Assert.Contains("Text2;S;Welt;Arial;10;False;False;False;World;Verdana;10", all);
            Assert.Single(m.Msgs.Ids);
        });

        // Edit › Copy fonts gives the target of every text of a WinCC VF file the source's font (AsyncFntCopy behind the check)
        [Fact]
        public void CopyFontsGivesTheTargetTheSourceFont() => withFile("t.txt", vf, (m, fn) =>
        {
            click(m, "mnuEditSetFonts");
            Assert.Contains("Hello;Tahoma;10", File.ReadAllText(fn)); // basic style Te: no licensed language
            new PGWDialogwKey(new AsyncFntCopy(m.Session), "progress.ChangeFonts").DoWorkerAndWait(false);
            string all = File.ReadAllText(fn);
            Assert.Contains("Text1;S;Hallo;Arial;10;False;False;False;Hello;Arial;10", all);
            Assert.Contains("Text2;S;Welt;Arial;10;False;False;False;World;Arial;10", all);
            Assert.Empty(m.Msgs.Ids);
        });

        // the WinCC flexible toolbar formats the selection of the target cell being edited: the format lands in the row's text
        [Fact]
        public void FlexToolbarFormatsTheSelectionOfATargetCell()
        {
            string dir = GridMain.NewDir(), fn = Path.Combine(dir, "flex.xls");
            var wb = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sh = wb.CreateSheet("Sheet1");
            string[][] rows = { new[] { "$_Languages" }, new[] { "7(1) German", "9(1) English" }, new[] { "$_Typ" }, new[] { "<text>Motor an</text>", "<text>Motor on</text>" }, new[] { "<text>Motor aus</text>", "<text>Motor off</text>" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    (sh.GetRow(r) ?? sh.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
            using (var fs = File.Create(fn)) wb.Write(fs);
            GridMain.Run(dir, m => m.call("OpenFile", fn), m =>
            {
                int tgt = m.Tgt;
                m.Grid.Focus();
                m.Grid.CurrentCell = m.Grid[tgt, 0];
                Assert.True(m.Grid.BeginEdit(false));
                var tb = (TETextBox)m.Grid.EditingControl;
                tb.Select(DocPosFac.Create(0, 6), DocPosFac.Create(0, 8));
                var bar = (WinCCFlexToolbar)typeof(WindowTranslation).GetField("tsWinCCFlex", priv).GetValue(m.Trn);
                foreach (string b in new[] { "tsbtnBold", "tsbtnItalic", "tsbtnUnderline", "tsbtnFlash" })
                {
                    Assert.True(bar.Items[b].Enabled, b + " is off");
                    bar.Items[b].PerformClick();
                }
                Assert.True(m.Grid.EndEdit());
                pump(() => (string)m.Session.DS.Tbl.Rows[0][tgt] != "<text>Motor on</text>");
                Assert.Equal("<text>Motor <b><i><u><f>on</f></u></i></b></text>", m.Session.DS.Tbl.Rows[0][tgt]);
                Assert.Empty(m.Msgs.Ids);
            });
        }

        // Edit › Custom flags › Imported on a DB's rows (asked: all rows) sets their imported flag (bit 0), as stored
        [Fact]
        public void FlagImportMarksTheRowsImported() => withDB(m =>
        {
            Cul en = m.Session.DS.EffTgtCul;
            m.Grid.CurrentCell = m.Grid[m.Tgt, 0];
            click(m, "mnuCustomFlagsImported");
            var db = new PostgreSQLDataSource(null, m.Session.TEMaster, ((DSDBIF)m.Session.DS).DatabaseName); // as stored
            db.Open(false, PrgSinkDummy.I);
            Assert.Equal(new[] { 1L, 1L }, db.GetTranslations(PrgSinkDummy.I).Rows.Cast<DataRow>().Select(r => r.getFlags(en)));
            db.Close();
            Assert.Equal(new[] { "info.AskEditstateAll" }, m.Msgs.Ids);
        }, ("Hallo", "Hello"), ("Welt", "World"));

        // a WinCC flexible 2005 text export whose first row has a field (a tag) in source and target, its second plain text
        private const string flexField = "\"$_Languages\";\"\"\r\n\"7(1) German\";\"9(1) English\"\r\n\"$_Typ\";\"\"\r\n\"//$_Export Texte\"\r\n"
            + "\"<text>Druck <field type=\"\"tag\"\"><handletype>0</handletype><length>5</length><decimalplaces>0</decimalplaces><datatype>Real</datatype><handle>\\Tags\\Pressure</handle></field> bar</text>\";"
            + "\"<text>Pressure <field type=\"\"tag\"\"><handletype>0</handletype><length>5</length><decimalplaces>0</decimalplaces><datatype>Real</datatype><handle>\\Tags\\Pressure</handle></field> bar</text>\"\r\n"
            + "\"Welt\";\"World\"\r\n";

        // the pointer over the field of the target cell being edited shows the field's description in a tooltip the
        // size of its labels, each label high enough for its text, and the cell's text area keeps the focus; moved off
        // the field, the tooltip closes and the cell stays in edit; keys typed while it shows land in the text (the
        // first closes it); the same in the expanded editor's target
        [Fact]
        public void FieldTooltipShowsItsTextAndLeavesTheFocusInTheCell() => withFile("flex.txt", flexField, (m, fn) =>
        {
            void move(TextArea a, Point p) => typeof(Control).GetMethod("OnMouseMove", priv).Invoke(a, new object[] { new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0) });
            Point field(TextArea a) => Enumerable.Range(0, a.Height).SelectMany(y => Enumerable.Range(0, a.Width).Select(x => new Point(x, y))).First(p => a.GetImageAt(p) != null);
            void offAndType(TETextBox tb)
            {
                focusMain(m);
                tb.TextArea.Select();
                SendKeys.SendWait("{END}");
                Point over = field(tb.TextArea), off = new Point(2, over.Y); // on "Pressure"
                move(tb.TextArea, off);
                move(tb.TextArea, over);
                Assert.Single(Application.OpenForms.OfType<ToolTipWindow>());
                SendKeys.SendWait("XY");
                Assert.Contains(" barXY", tb.GetData());
                move(tb.TextArea, off);
                move(tb.TextArea, over);
                Application.DoEvents();
                move(tb.TextArea, off);
                Application.DoEvents();
                Assert.Empty(Application.OpenForms.OfType<ToolTipWindow>());
                Assert.True(tb.TextArea.Focused);
                Assert.Equal(tb == m.Grid.EditingControl, m.Grid.IsCurrentCellInEditMode);
            }
            m.Grid.Focus();
            m.Grid.CurrentCell = m.Grid[m.Tgt, 0];
            Assert.True(m.Grid.BeginEdit(false));
            TextArea area = ((TETextBox)m.Grid.EditingControl).TextArea;
            area.Focus();
            move(area, field(area));
            ToolTipWindow tip = Application.OpenForms.OfType<ToolTipWindow>().Single();
            var labels = tip.Controls[0].Controls.Cast<Control>().SelectMany(r => r.Controls.OfType<ToolTipLabel>()).ToList();
            Assert.Equal("Tag Pressure Data Type Real Length 5 Dec. Places 0", string.Join(" ", labels.Select(l => l.Text)));
            Assert.All(labels, l => Assert.True(l.Height >= l.PreferredHeight, l.Text));
            Size panel = tip.Controls[0].Size; // the window no narrower than the smallest window
            Assert.Equal(new Size(Math.Max(panel.Width, SystemInformation.MinimumWindowSize.Width), panel.Height), tip.Size);
            Assert.True(area.Focused);
            typeof(Control).GetMethod("OnMouseLeave", priv).Invoke(area, new object[] { EventArgs.Empty }); // closes the tooltip
            offAndType((TETextBox)m.Grid.EditingControl);
            Assert.True(m.Grid.EndEdit());
            offAndType(((ExpandedCell)m.Trn.GetExpandControl()).TETBTgt);
        });

        // the main window takes the X focus, as a window manager gives it
        private static void focusMain(GridMain m)
        {
            IntPtr dpy = XOpenDisplay(null);
            XSetInputFocus(dpy, m.Frm.Handle, 2, IntPtr.Zero);
            XCloseDisplay(dpy);
            pump(() => Form.ActiveForm == m.Frm);
        }

        // the main window focused, the row's target cell in edit, keys typed into its text area; the expanded
        // editor's target
        private static TETextBox typeInCell(GridMain m, int row, string keys)
        {
            focusMain(m);
            m.Grid.Focus();
            m.Grid.CurrentCell = m.Grid[m.Tgt, row];
            Assert.True(m.Grid.BeginEdit(false));
            ((TETextBox)m.Grid.EditingControl).TextArea.Select();
            SendKeys.SendWait(keys);
            return ((ExpandedCell)m.Trn.GetExpandControl()).TETBTgt;
        }

        // the focus moved from the cell being edited into the expanded editor's target ends the cell's edit: the editor
        // shows the row's text with it, and a letter then typed there is kept with it when another row is clicked
        [Fact]
        public void FocusIntoTheExpandedEditorEndsTheCellsEdit() => withFile("flex.txt", flexField, (m, fn) =>
        {
            TETextBox tb = typeInCell(m, 1, "{END}X");
            tb.TextArea.Focus();
            Assert.False(m.Grid.IsCurrentCellInEditMode);
            pump(() => tb.GetData() == "WorldX");
            Assert.Equal("WorldX", tb.GetData());
            SendKeys.SendWait("{END}Y");
            var cell = m.Grid.GetCellDisplayRectangle(m.Tgt, 0, false);
            m.Grid.Focus();
            typeof(Control).GetMethod("OnMouseDown", priv).Invoke(m.Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0) });
            pump(() => m.Session.DS.Tbl.Rows[1][m.Tgt] as string == "WorldXY");
            Assert.Equal("WorldXY", m.Session.DS.Tbl.Rows[1][m.Tgt]);
        });

        // Tab in the target's cell editor (the last visible column) keeps the edit and moves to the next row's first
        // visible cell; the expanded editor shows that row's target
        [Fact]
        public void TabInTheCellEditorMovesToTheNextRow() => withFile("flex.txt", flexField, (m, fn) =>
        {
            TETextBox tb = typeInCell(m, 0, "{END}T");
            Message tab = Message.Create(((TETextBox)m.Grid.EditingControl).TextArea.Handle, 0x0100, (IntPtr)Keys.Tab, IntPtr.Zero);
            Assert.True(((TETextBox)m.Grid.EditingControl).TextArea.PreProcessMessage(ref tab)); // as the message loop hands it on
            Assert.Equal(new Point(m.Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).First().Index, 1), m.Grid.CurrentCellAddress);
            pump(() => ((string)m.Session.DS.Tbl.Rows[0][m.Tgt]).Contains(" barT") && tb.GetData() == "World");
            Assert.Contains(" barT", (string)m.Session.DS.Tbl.Rows[0][m.Tgt]);
            Assert.Equal("World", tb.GetData());
        });
    }
}
