/*
 * Turns the rows of a data grid into an RTF document and puts it into a clipboard data object. A
 * background job builds a body with one section, which holds one table built from the whole grid.
 * Header cells take their font from the column header style. Each data cell either shows an
 * edit-state picture name or has its raw value parsed into text with format ranges and embedded
 * images. That text is cut into runs by format, and picture positions split the runs so each image
 * lands between the right characters. Paragraphs and nodes register their fonts and colours with
 * the shared manager in createHeaderData.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rtf
{
    internal class TranslationsRtfBody : Body
    {
        internal TranslationsRtfBody(CnPDataGridView t, PrgSinkIF bw)
        {
            children = new List<Section>(new Section[] { new TranslationsRtfSection(t,bw) }).Cast<BaseElement>();
            // The body always holds exactly one section, and that section is marked as the first.
            children.Cast<Section>().FirstOrDefault().isFirst = true;
        }
    }

    internal class TranslationsRtfSection : Section
    {
        protected internal override void emit(StreamWriter w)
        {
            base.emit(w);
        }
        public TranslationsRtfSection(CnPDataGridView dgv, PrgSinkIF bw)
        {
            // Each section wraps a single table built from the whole grid, and the progress sink
            // is passed on to it.
            children = new List<ParaGraph>(new ParaGraph[] { new TranslationsRTfTable(dgv,bw) }).Cast<BaseElement>();
        }
    }


    /// <summary>
    /// Table cell holding one paragraph: the column overload builds a header cell and the cell
    /// overload builds a data cell.
    /// </summary>
    class TranslationsRtfCell : Cell
    {
        protected FormatInformation rawDefaultFormat { get; private set; }
        internal TranslationsRtfCell(DataGridViewColumn dgvcol)
        {
            DataGridViewCellStyle defaultCellStyle;
            // A header without its own style gets a fresh style with a 9-point Arial Unicode MS
            // font.
            if (!dgvcol.HeaderCell.HasStyle)
            {
                defaultCellStyle = new DataGridViewCellStyle();
                defaultCellStyle.Font = new Font("Arial Unicode MS", 9f, FontStyle.Regular);
            }
            else
                defaultCellStyle = dgvcol.HeaderCell.Style;

            DataGridViewCellStyle cellStyle = defaultCellStyle;
            // Only a header style that lacks a font falls back to 9-point Arial, since the fresh
            // style above always has a font.
            if (cellStyle.Font == null)
                cellStyle = new DataGridViewCellStyle() { Font = new Font("Arial", 9f, FontStyle.Regular) };

            // The header text is the column's HeaderText, and par is turned off for text inside a
            // cell.
            children = new TextPara[] { new TranslationsRtfTextPara(cellStyle, dgvcol.HeaderText) {par=false}}.Cast<BaseElement>();
        }

        /// <summary>
        /// Both branches leave a single paragraph, which is then flagged intbl so it is laid out
        /// inside the table.
        /// </summary>
        internal TranslationsRtfCell(DataGridViewCell dgvc, CnPDataGridView dgv)
        {
            // Columns whose name starts with "editstate|" show a picture name for the cell's edit
            // state instead of text; unknown states fall to the default branch and show the
            // not-edited picture.
            if (dgvc.OwningColumn.Name.StartsWith("editstate|"))
            {
                EditState es = ExtEditState.toEditState(dgvc.Value);
                string nm;
                switch (es)
                {
                    case EditState.Approved:
                        nm = pics.ES_approved; break;
                    case EditState.NeedsCorrection:
                        nm = pics.ES_NeedsCorr; break;
                    case EditState.Question:
                        nm = pics.ES_Question; break;
                    case EditState.Translated:
                        nm = pics.ES_Translated; break;
                    case EditState.Edited:
                        nm = pics.ES_Edited; break;
                    case EditState.NotEdited:
                    default:
                        nm = pics.ES_NotEdited; break;
                }
                // to avoid Parsing of ImageNames
                _children=new TextPara[] { new TextPara(new TextNode( new PlainText(nm){ doParsing=false })) { par = false } };
            }
            else
            {
                // The parser is picked by the content type of the cell's row, and it turns the raw
                // value into a document whose text, formats and images feed the paragraph.
                DocumentIF doc = Telvinia.Data.RalroRix.ExTEContentType.GetParser(dgv.Rows[dgvc.RowIndex].getCT()).RawToDoc(dgvc.Value.ToString());
                this.children = new TextPara[] { new TranslationsRtfTextPara(doc, dgvc, doc.GetText()) { par = false } }.Cast<BaseElement>();
            }
            ((this._children[0] as TextPara).Format as InlTextParaFormat).intbl = true;
        }
    }


    internal class TranslationsRtfTextPara : TextPara
    {
        /// <summary>
        /// Style whose font, if any, drives the paragraph's character format: header cells pass the
        /// header style, data cells pass the column's default style, which may have no font.
        /// </summary>
        DataGridViewCellStyle cellStyle;

        protected internal override void createHeaderData(ManageSet mgs)
        {
            base.createHeaderData(mgs);
            if (this.cellStyle != null && this.cellStyle.Font != null)
            {
                // The base constructor sets a plain char format, but setCharFormat can replace it
                // with null.
                if (this._charFormat == null)
                    _charFormat = new InlCharFormat();
                _charFormat.fontH = mgs.font_m.registerByHandle(new FontTableEntry(cellStyle.Font));
                if (cellStyle.Font.Bold)
                    _charFormat.isBold = true;
                if (cellStyle.Font.Underline)
                    _charFormat.isUnderlined = InlCharFormat.Underlines.ul;
                if (cellStyle.Font.Italic)
                    _charFormat.isItalic = true;
                // The font size is doubled, so 9 points becomes 18, because RTF counts font sizes
                // in half-points.
                _charFormat.fontSize = Convert.ToInt32(cellStyle.Font.Size * 2);
            }
        }

        internal TranslationsRtfTextPara(DataGridViewCellStyle style, string text)
            : base()
        {
            this.cellStyle = style;
            this.children = new TextNode[] { new TextNode(text) };
        }
        internal TranslationsRtfTextPara(DocumentIF doc, DataGridViewCell dgvc, string text)
            : base()
        {
            cellStyle = dgvc.OwningColumn.DefaultCellStyle;

            IEnumerable<FormatInformation> rawFormats = doc.RawFormats;
            List<(int, ImageEntryIF)> pics = doc.getImageContent().ToList();
            // The text is first cut into runs by format, and each run is then split around the
            // pictures that fall inside it.
            IEnumerable<(int, TranslationsRtfTextNode)> nodes = createRawTextNodes(rawFormats, text);

            children = new List<TextNode>().Cast<BaseElement>();
            foreach ((int, TranslationsRtfTextNode) node in nodes)
            {
                // A picture at position p belongs to the run starting at s with length L when s <=
                // p < s+L, so each picture inside the text is picked by one run only.
                IEnumerable<(int, ImageEntryIF)> posPics = pics.Where(i => i.Item1 >= node.Item1 && (i.Item1 < (node.Item1 + node.Item2.TextLength)));
                // Children are rebuilt as a new list on each pass, so the runs keep their text
                // order.
                List<BaseElement> allChildren = children.ToList();
                allChildren.AddRange( insertPics(posPics, node).Cast<BaseElement>() );
                this.children = allChildren.Cast<BaseElement>();
            }
            // Pictures exactly at the end of the text match no run, so they are appended through
            // an empty run placed at text.Length, where insertPic emits only the picture.
            IEnumerable<(int, ImageEntryIF)> posPics2 = pics.Where(i => i.Item1 == text.Length);
            List<BaseElement> children2 = children.ToList();
            children2.AddRange( insertPics(posPics2, (text.Length, new TranslationsRtfTextNode(""))).Cast<BaseElement>() );
            this.children =children2.Cast<BaseElement>();

            // The paragraph format is replaced with a fresh default one.
            _paraFormat = new InlTextParaFormat();
        }

        
        /// <summary>
        /// Returns (start, node) pairs covering the whole text: unformatted gaps become nodes with
        /// no format, and each format range becomes a node carrying it. Example: "Hello world" with
        /// one format at 6, length 5, gives (0,"Hello ") and (6,"world"), with no trailing node
        /// because 6+5 equals the length. With no formats, the whole text becomes one node at 0.
        /// </summary>
        protected IEnumerable<(int, TranslationsRtfTextNode)> createRawTextNodes(IEnumerable<FormatInformation> rawFormats, string text)
        {
            TranslationsRtfTextNode node;
            List<(int, TranslationsRtfTextNode)> nodekvps = new List<(int, TranslationsRtfTextNode)>();
            if (rawFormats != null && rawFormats.Count() > 0)
            {
                int curnodestart = 0;
                // Formats are taken in the order given, and a gap node is made only when the next
                // format starts after the current end.
                foreach (FormatInformation fi in rawFormats)
                {
                    if (fi.Start > curnodestart)  // this cleans up between-Format-section somehow
                    {
                        node = new TranslationsRtfTextNode(text.Substring(curnodestart, fi.Start - curnodestart), null, true);
                        nodekvps.Add((curnodestart, node));
                        curnodestart = fi.Start;
                    }
                    node = new TranslationsRtfTextNode(text.Substring(fi.Start, fi.Length), fi, false);
                    nodekvps.Add((curnodestart, node));
                    curnodestart = fi.Start + fi.Length;
                }
                FormatInformation last;
                // Text after the end of the last format becomes a final unformatted node keyed at
                // that end.
                if ((last = rawFormats.Last()).Start + last.Length < text.Length)
                {                    
                    node = new TranslationsRtfTextNode(text.Substring(last.Start + last.Length, text.Length - (last.Start + last.Length)), null, true);
                    nodekvps.Add((curnodestart, node));
                }
            }
            else
                nodekvps.Add((0, new TranslationsRtfTextNode(text)));
            return nodekvps;
        }
        /// <summary>
        /// Splits one run at each picture position, taking the pictures in enumeration order, and
        /// returns the text pieces and pictures in sequence. Example: run (6,"world") with a
        /// picture at 8 gives "wo", the picture, then "rld".
        /// </summary>
        protected IEnumerable<TranslationsRtfTextNode> insertPics(IEnumerable<(int, ImageEntryIF)> pics, (int, TranslationsRtfTextNode) nodekvp)
        {
            List<TranslationsRtfTextNode> nodes = new List<TranslationsRtfTextNode>();
            (int, TranslationsRtfTextNode) curNodekvp = nodekvp;
            foreach ((int, ImageEntryIF) img in pics)
            {
                KeyValuePair<IEnumerable<TranslationsRtfTextNode>, (int, TranslationsRtfTextNode)> parts = insertPic(img, curNodekvp);
                nodes.AddRange(parts.Key);
                // The remainder after each split becomes the run that the next picture is measured
                // against.
                curNodekvp = parts.Value;
            }
            // Any text left after the last picture is cut again from the original run, from the
            // current start to its end; in the example, start 8 gives Substring(2, 3), which is
            // "rld".
            if (curNodekvp.Item1 < (nodekvp.Item1 + nodekvp.Item2.Text.Length))
                nodes.Add(new TranslationsRtfTextNode(nodekvp.Item2.Text.Substring(curNodekvp.Item1 - nodekvp.Item1, ((nodekvp.Item1 + (nodekvp.Item2.Text.Length)) - curNodekvp.Item1)), nodekvp.Item2.RawFormat,false));
            return nodes;
        }
        /// <summary>
        /// A picture at the run's start is emitted alone and the run stays whole. Otherwise the
        /// text before it is emitted, then the picture, and the rest of the run, keyed at the
        /// picture position, is returned as the new current run. A second picture at the same spot
        /// therefore takes the first case.
        /// </summary>
        protected KeyValuePair<IEnumerable<TranslationsRtfTextNode>, (int, TranslationsRtfTextNode)> insertPic((int, ImageEntryIF) imgkvp, (int, TranslationsRtfTextNode) nodekvp)
        {
            IEnumerable<TranslationsRtfTextNode> nodes;
            (int, TranslationsRtfTextNode) curNodeKvp;

            if (imgkvp.Item1 == nodekvp.Item1)
            {
                nodes = (new TranslationsRtfTextNode(imgkvp.Item2.Image)).exToArray();
                curNodeKvp = nodekvp;
            }
            else
            {
                nodes = new TranslationsRtfTextNode[]
                    {
                        new TranslationsRtfTextNode(nodekvp.Item2.Text.Substring(0, imgkvp.Item1 - nodekvp.Item1),nodekvp.Item2.RawFormat,false),
                        new TranslationsRtfTextNode(imgkvp.Item2.Image)
                    };
                curNodeKvp = (imgkvp.Item1, new TranslationsRtfTextNode(nodekvp.Item2.Text.Substring(imgkvp.Item1 - nodekvp.Item1, nodekvp.Item2.Text.Length - (imgkvp.Item1 - nodekvp.Item1)), nodekvp.Item2.RawFormat,false));
            }
            return new KeyValuePair<IEnumerable<TranslationsRtfTextNode>, (int, TranslationsRtfTextNode)>(nodes, curNodeKvp);
        }
    }

    internal class TranslationsRtfTextNode : TextNode
    {
        /// <summary>
        /// Format range this node was cut from; it is null for unformatted gaps and for picture
        /// nodes.
        /// </summary>
        internal FormatInformation RawFormat { get; private set; }
        internal TranslationsRtfTextNode(FieldImageIF img)
        {
            // Picture nodes hold a single Pict of type wmetafileN and no PlainText, so their Text
            // is empty and their TextLength is 0.
            this._children = new BaseElement[] { new Pict( img, Pict.PictType.wmetafileN) };
        }
        internal TranslationsRtfTextNode(string s) : base(s) { }
        internal TranslationsRtfTextNode(string s, FormatInformation fi, bool trimText=true)
        {
            // With trimText and a format, s is taken as the full text and sliced by the format's
            // range. Callers here pass already-cut text with either false or a null format, so s
            // is used as it is.
            this._children = new BaseElement[] { new PlainText(trimText && fi!=null? s.Substring(fi.Start, fi.Length) : s) };
            this.RawFormat = fi;
        }
        protected internal override void createHeaderData(ManageSet mgs)
        {
            // A new char format is made on every call, and without a raw format it stays empty, so
            // the node adds no formatting of its own.
            this._format= new InlCharFormat();
            var fmt = this._format;
            if (this.RawFormat != null)
            {
                // The background colour is registered as the highlight and the foreground as the
                // text colour, both as handles in the shared colour table.
                fmt.HightLightColH = mgs.color_m.registerByHandle(new ColorTableEntry(RawFormat.BgColor));
                fmt.foreColH = mgs.color_m.registerByHandle(new ColorTableEntry(RawFormat.FgColor));
                fmt.fontH = mgs.font_m.registerByHandle(new FontTableEntry(this.RawFormat.Font));

                if (this.RawFormat.Font.Bold)
                    fmt.isBold = true;
                if (this.RawFormat.Font.Underline)
                    fmt.isUnderlined = InlCharFormat.Underlines.ul;
                if (this.RawFormat.Font.Italic)
                    fmt.isItalic = true;
            }
        }
    }


    /// <summary>
    /// Background job that builds the RTF from the grid and writes it into the data object given at
    /// construction.
    /// </summary>
    public class AsyncDGVToRtf: BWEventHandlerEmpty
    {
        private readonly DataObject dataObject;
        private readonly CnPDataGridView dgv;

        public AsyncDGVToRtf(CnPDataGridView dgv, DataObject dataObject)
        {
            this.dgv = dgv;
            this.dataObject = dataObject;
        }
        public override void Run2(WorkArgs e)
        {
            // The progress sink from the work args is passed down to the table builder.
            RtfDoc d = new RtfDoc() { body = new TranslationsRtfBody(this.dgv, e.ps) };
            d.emitToDataObject(this.dataObject);
        }
        public override void Error(ComplArgs e)
        {
            LogError(ErrorType.Error, "Error Converting to Rtf:\n" + e.Error.Message);
        }
    }
    
}
