using System.IO;
using System.Text;
using System.Windows.Forms;
using Rtf;
using Telvinia.TE.Forms;
using Xunit;

namespace TelviniaTE.Tests
{
    // Rtf: the selected cells of the translation grid as an RTF table (what a copy puts on the clipboard besides text).
    public class RtfTests
    {
        [Fact]
        public void GridSelectionBecomesRtfTable()
        {
            using (var f = new Form())
            {
                var g = new CnPDataGridView { AllowUserToAddRows = false };
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = "contenttype", Visible = false });
                g.Columns.Add(new TETextBoxColumn("txt|de-DE", "Deutsch", false, true));
                g.Columns.Add(new TETextBoxColumn("txt|ja-JP", "Japanisch", false, true));
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = "editstate|ja-JP", HeaderText = "Status" });
                g.Rows.Add("Text", "Motor {ein}", "モーター", "Approved");
                g.Rows.Add("Text", "Pumpe", "ポンプ", "Translated");
                f.Controls.Add(g);
                f.CreateControl();
                g.ClearSelection();
                g[1, 0].Selected = g[2, 0].Selected = g[3, 0].Selected = g[2, 1].Selected = true;

                string rtf = Encoding.UTF8.GetString(RtfDoc.CreateMS(g).ToArray());
                // the font table gives each font's name as text after its control words
                Assert.Matches(@"\{\\fonttbl(\{\\f\d+\\f[a-z]+\\fcharset\d+ [^\\;{}]+;\})+\}", rtf);
                // a header row with the column titles, one row per selected grid row; the edit state is an icon
                Assert.Equal(3, Count(rtf, "\\row"));
                Assert.Equal(1, Count(rtf, "\\pict"));
                // an RTF reader takes it (the code page of the header is one it knows)
                string text = new RichTextBox { Rtf = rtf }.Text;
                foreach (var t in new[] { "Japanisch", "Motor {ein}", "モーター", "ポンプ" })
                    Assert.Contains(t, text);
                Assert.DoesNotContain("Pumpe", text);
            }
        }

        // a field inside a formatted range (a tag in bold WinCC flexible text): the text on both sides of its picture stays
        [Fact]
        public void FieldInsideFormattedTextKeepsTheTextAroundIt()
        {
            using (var f = new Form())
            {
                var g = new CnPDataGridView { AllowUserToAddRows = false };
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = "contenttype", Visible = false });
                g.Columns.Add(new TETextBoxColumn("txt|de-DE", "Deutsch", false, true));
                g.Rows.Add("WinCCFlex", "<text>Motor <b>an <field type=\"tag\"><handle>7</handle><length>4</length></field> ein</b> aus</text>");
                f.Controls.Add(g);
                f.CreateControl();
                g.ClearSelection();
                g[1, 0].Selected = true;

                string rtf = Encoding.UTF8.GetString(RtfDoc.CreateMS(g).ToArray());
                Assert.Equal(1, Count(rtf, "\\pict"));
                Assert.Matches("Motor an \\s*ein aus", new RichTextBox { Rtf = rtf }.Text);
            }
        }

        static int Count(string s, string p) { int n = 0; for (int i = s.IndexOf(p); i >= 0; i = s.IndexOf(p, i + 1)) n++; return n; }
    }
}
