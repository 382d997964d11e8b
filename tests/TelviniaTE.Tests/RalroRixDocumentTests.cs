using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Components;
using Xunit;

namespace TelviniaTE.Tests
{
    // The editor's cell document (Telvinia.Data.RalroRix): a formatted cell is parsed by the parser its content type
    // names, edited as plain text with fields kept as images, and written back as the same markup.
    public class RalroRixDocumentTests
    {
        const string WCF = "<text>motor <b>start</b> <field type=\"tag\"><handle>7</handle><length>4</length></field> ok</text>";

        [Fact]
        public void FormattedCellParsesToTextAndWritesBackUnchanged()
        {
            TextParserIF p = TEContentType.WinCCFlex.GetParser();
            DocumentIF doc = p.RawToDoc(WCF);
            Assert.Equal("motor start  ok", doc.GetText());
            Assert.Single(ExDocumentIFImg.GetImagePositions(doc));
            Assert.Equal(WCF, p.DocToRaw(doc));
        }

        // formatting tags in capitals format too; they are written back in small letters
        [Fact]
        public void CapitalFormattingTagsKeepTheirFormat()
        {
            TextParserIF p = TEContentType.WinCCFlex.GetParser();
            Assert.Equal("<text>motor <b>start</b></text>", p.DocToRaw(p.RawToDoc("<text>motor <B>start</B></text>")));
        }

        // removing text with a field in it moves the field behind it to the removed field's column, with its own data
        [Fact]
        public void RemovingTextWithAFieldKeepsTheFieldBehindIt()
        {
            string f(int h) => "<field type=\"tag\"><handle>" + h + "</handle><length>4</length></field>";
            TextParserIF p = TEContentType.WinCCFlex.GetParser();
            DocumentIF doc = p.RawToDoc("<text>a" + f(1) + "bc" + f(2) + "</text>");
            doc.Remove(DocPosFac.Create(0, 1), DocPosFac.Create(0, 4));
            Assert.Equal("<text>a" + f(2) + "</text>", p.DocToRaw(doc));
        }

        [Fact]
        public void CaseOperationsChangeOnlyTheTextKeepingFormatsAndFields()
        {
            TextParserIF p = TEContentType.WinCCFlex.GetParser();
            DocumentIF doc = p.RawToDoc(WCF);
            Cul de = CulFac.FromIETF("de-DE");

            doc.CapitalizeWords(de);
            Assert.Equal(WCF.Replace("motor", "Motor").Replace("start", "Start").Replace(" ok", " Ok"), p.DocToRaw(doc));

            doc.InvertCasing(DocPosFac.Create(0, 0), DocPosFac.Create(0, doc.GetLineLength(0)), de);
            Assert.Equal("mOTOR sTART  oK", doc.GetText());
        }

        // a replacement (a removal, then an insertion queued to it) is undone and redone as one step
        [Fact]
        public void ReplacementIsUndoneAndRedoneAsOneStep()
        {
            DocumentIF doc = TEContentType.Text.GetParser().RawToDoc("motor start");
            doc.UndoStack.AcceptChanges = true;
            doc.Remove(DocPosFac.Create(0, 0), DocPosFac.Create(0, 5));
            doc.Insert(DocPosFac.Create(0, 0), "pump", true);
            doc.UndoStack.Undo();
            Assert.Equal("motor start", doc.GetText());
            doc.UndoStack.Redo();
            Assert.Equal("pump start", doc.GetText());
            Assert.False(doc.UndoStack.CanRedo);

            // the same when the insertion is queued to the removal afterwards (QueueActions)
            doc = TEContentType.Text.GetParser().RawToDoc("motor start");
            doc.UndoStack.AcceptChanges = true;
            doc.Remove(DocPosFac.Create(0, 0), DocPosFac.Create(0, 5));
            doc.Insert(DocPosFac.Create(0, 0), "pump", false);
            doc.UndoStack.QueueActions(1);
            doc.UndoStack.Undo();
            Assert.Equal("motor start", doc.GetText());
        }

        // a FactoryTalk text with an unclosed tag, or a tag begun inside a tag, stays whole as plain text
        [Fact]
        public void FactoryTalkTextWithAnUnclosedTagStaysWhole()
        {
            TextParserIF p = TEContentType.FacTalk.GetParser();
            foreach (string raw in new[] { "Druck /*N:3 bar", "Druck /*N:3 /*T:1*/ bar" })
            {
                DocumentIF doc = p.RawToDoc(raw);
                Assert.Equal(raw, doc.GetText());
                Assert.Equal(raw, p.DocToRaw(doc));
            }
        }

        [Fact]
        public void ContentTypeChoosesTheParser()
        {
            string tia = "<text>ventil <field ref=\"0\" type=\"Variable\" name=\"V1\" length=\"3\" /> auf</text>";
            DocumentIF doc = TEContentType.TIAV11.GetParser().RawToDoc(tia);
            Assert.Equal("ventil  auf", doc.GetText());
            Assert.Equal(tia, TEContentType.TIAV11.GetParser().DocToRaw(doc));

            Assert.Equal("<b>x</b>", TEContentType.Text.GetParser().RawToDoc("<b>x</b>").GetText());
        }

        // every field type the TIA parser reads is written back under the same name
        [Fact]
        public void TiaFieldTypesAreWrittenBackAsRead()
        {
            foreach (string type in new[] { "KeyWord", "placeholder" })
            {
                string tia = "<text>a <field ref=\"0\" type=\"" + type + "\" name=\"K\" /></text>";
                TextParserIF p = TEContentType.TIAV11.GetParser();
                Assert.Equal(tia, p.DocToRaw(p.RawToDoc(tia)));
            }
        }

        // a removal over three lines removes the characters between its two positions only
        [Fact]
        public void RemovalOverThreeLinesJoinsTheOuterParts()
        {
            DocumentIF doc = TEContentType.Text.GetParser().RawToDoc("ab\r\ncd\r\nefg");
            doc.Remove(DocPosFac.Create(0, 1), DocPosFac.Create(2, 1));
            Assert.Equal("afg", doc.GetText());
        }

        // a field counts as one column in the document and not at all in its text: searching back from a selection,
        // the formats of a selection and the font at a column take the text's own offsets; a search back without
        // the selection flag looks through the whole text
        [Fact]
        public void SearchAndFormatsCountFieldsAsTheTextDoes()
        {
            TextParserIF p = TEContentType.WinCCFlex.GetParser();
            var doc = (Document)p.RawToDoc("<text>ab<field type=\"tag\"><handle>7</handle><length>4</length></field>a<b>bc</b></text>");
            Assert.True(doc.FindTextReverse("ab", false, null, false, out DocPosAbs s, out DocPosAbs e));
            Assert.Equal((3, 5), (s.Column, e.Column));
            doc.Select(DocPosFac.Create(0, 4), DocPosFac.Create(0, 5));
            Assert.True(doc.FindTextReverse("ab", false, null, true, out s, out e));
            Assert.Equal((0, 2), (s.Column, e.Column));
            Assert.Empty(doc.GetFormats(DocPosFac.Create(0, 3), DocPosFac.Create(0, 4)));
            Assert.Single(doc.GetFormats(DocPosFac.Create(0, 4), DocPosFac.Create(0, 5)));
            Assert.True(doc.getFontAt(DocPosFac.Create(0, 5)).Bold);
        }

        // a replacement running past the end of its line and a field put on a line yet to come keep the lines whole
        [Fact]
        public void ReplaceAndFieldInsertKeepTheLinesWhole()
        {
            TextParserIF p = TEContentType.WinCCFlex.GetParser();
            DocumentIF doc = p.RawToDoc("<text>ab</text>");
            doc.Replace(DocPosFac.Create(0, 1), "xyz");
            Assert.Equal(((Document)doc).TxtBuffer.Text, doc.GetText());

            FieldImageIF f = ExDocumentIFImg.GetImages(p.RawToDoc(WCF)).Single().Image;
            DocEvArgs ev = null;
            doc.evDocChg += a => ev = a;
            doc.Insert(DocPosFac.Create(2, 0), f);
            Assert.Equal((2, 1), (ev.End.Line, ev.End.Column));
        }
    }
}
