/*
 * Turns a custom XML text format into a document and back, leaving field handling, type names and
 * the flash tag to subclasses. RawToDoc walks the markup with createContent, which inserts text at
 * the shared pos_ cursor and hands each field element to ImgRead. startFormatInfo and
 * endFormatInfo collect formatted ranges into formats_ through curFmt, curSeg and fmtdepth_, and
 * setFormats hands those ranges to the document. DocToRaw2 writes the text back inside a "text"
 * root, places images at their offsets, and opens and closes b, i, u and flash elements through
 * setXmlFormats, with formatqueue_ recording the order they were opened.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

namespace Telvinia.Data.RalroRix
{
    /// <summary>
    /// TextParserXMLBase enables parsing of xml data into a document for a custom xml format
    /// to do so it implements abstract functions specific to its respective xml format.
    /// By following the sematic 'user defined abstract virtual methods' a TextParser access methods on joining abstract function calls.
    /// </summary>
    public abstract class TextParserXMLBase<T> : TextParserBase where T : FieldImageIF
    {
        public abstract string FlashTag { get; }

        public TextParserXMLBase(TEContentType ct) : base(ct) { }

        /// <summary>
        /// The flash tag is compared case-sensitively, while b, i and u match in any case. Any
        /// other element name is not formatting.
        /// </summary>
        protected bool isFormatting(string name)
        {
            if (name == FlashTag) return true;

            var lname = name.ToLowerInvariant();
            if (lname == "b" || lname == "i" || lname == "u") return true;

            return false;
        }

        /// <summary>
        /// Zero-length ranges arise when a tag closes right where the previous range stopped, as in
        /// the example at endFormatInfo, and they are removed before the arrays are sized. Keys and
        /// values are copied into parallel arrays, so the i-th selection pairs with the i-th format
        /// for SetFormats.
        /// </summary>
        protected void setFormats(DocumentIF doc)
        {
            var empty = new List<GeneralSelection>();
            foreach (var key in formats_.Keys)
            {
                if (key.Length == 0)
                {
                    empty.Add(key);
                }
            }

            var keys = new GeneralSelection[formats_.Count - empty.Count];
            var formats = new FormatInformation[formats_.Count - empty.Count];
            foreach (var sel in empty)
            {
                formats_.Remove(sel);
            }
            formats_.Keys.CopyTo(keys, 0);
            formats_.Values.CopyTo(formats, 0);
            doc.SetFormats(keys, formats);
        }

        /// <summary>
        /// On a nested tag, a non-empty open range is stored first, and a new zero-length range
        /// starts at its stop with a cloned format, so text before the tag keeps the old look. If
        /// the open range is still empty, its format is changed in place instead. Flash sets the
        /// background to FLASHCOLOR, while b, i and u add their style to the inherited font. Only
        /// the outermost tag creates a FormatInformation, starting a range at the offset
        /// GetTextOffsetWONLCR gives for pos_.
        /// </summary>
        protected void startFormatInfo(string name, DocumentIF doc)
        {
            Font font = DefaultFont;
            Color foreColor = DefaultForeColor, backColor = DefaultBackColor;

            if (curFmt != null)
            {
                if (curSeg != null && curSeg.Length != 0)
                {
                    formats_.Add(curSeg, curFmt);
                    curSeg = SelectionFactory.CreateFromOffsetAndLength(curSeg.Stop, 0);
                    curFmt = curFmt.Clone();
                }
                font = curFmt.Font;
                backColor = curFmt.BgColor;
                foreColor = curFmt.FgColor;
            }
            ++fmtdepth_;

            if (name == FlashTag)
            {
                backColor = FLASHCOLOR;
            }
            else
            {
                switch (name.ToLowerInvariant())
                {
                    case "b":
                        font = new Font(font, FontStyle.Bold | font.Style);
                        break;

                    case "i":
                        font = new Font(font, FontStyle.Italic | font.Style);
                        break;

                    case "u":
                        font = new Font(font, FontStyle.Underline | font.Style);
                        break;
                }
            }

            if (curFmt == null)
            {
                curFmt = new FormatInformation(font, foreColor, backColor);
                curSeg = SelectionFactory.CreateFromOffsetAndLength(ExDocumentIFTxt.GetTextOffsetWONLCR(doc, pos_), 0);
            }
            else
            {
                curFmt.Format.Font = font;
                curFmt.Format.BgColor = backColor;
            }
        }

        /// <summary>
        /// Stores the open range, then either ends formatting when the depth reaches zero or
        /// continues with a clone minus the closed tag's style. For
        /// &lt;b&gt;&lt;i&gt;x&lt;/i&gt;&lt;/b&gt;: &lt;i&gt; finds the bold range empty and adds
        /// italic in place, and x grows it to length 1. &lt;/i&gt; then stores offset 0, length 1
        /// as bold italic and opens a bold range at 1. &lt;/b&gt; stores that range with length 0,
        /// which setFormats drops. Closing flash resets the background to DefaultBackColor.
        /// </summary>
        protected void endFormatInfo(string name)
        {
            if(curFmt != null)
            {
                formats_.Add(curSeg, curFmt);
                --fmtdepth_;
                if (fmtdepth_ == 0)
                {
                    curSeg = null;
                    curFmt = null;
                    return;
                }
                curSeg = SelectionFactory.CreateFromOffsetAndLength(curSeg.Stop, 0);
                curFmt = curFmt.Clone();
                Font font = curFmt.Font;
                if (name == FlashTag)
                {
                    curFmt.Format.BgColor = DefaultBackColor;
                }
                else
                {
                    switch (name.ToLowerInvariant())
                    {
                        case "b":
                            font = new Font(font, font.Style & ~FontStyle.Bold);
                            break;

                        case "i":
                            font = new Font(font, font.Style & ~FontStyle.Italic);
                            break;

                        case "u":
                            font = new Font(font, font.Style & ~FontStyle.Underline);
                            break;
                    }
                }
                curFmt.Format.Font = font;
            }
        }

        protected void createContent(XmlTextReader reader, DocumentIF doc)
        {
            var next = reader.Read();

            while (next)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (isFormatting(reader.Name))
                        {
                            startFormatInfo(reader.Name, doc);
                            break;
                        }

                        if (reader.Name == "field")
                        {
                            //SKIP -> ReadOuterXml already increments the reader
                            ImgRead(reader, doc);
                            continue;
                        }

                        break;

                    case XmlNodeType.Text:
                    case XmlNodeType.Whitespace:
                        // Range lengths count text without line breaks, so when the value adds
                        // lines, S.ENL's length is taken off once per new line. With a
                        // two-character S.ENL, a value of a, b, line break, c has length 5, adds
                        // one line and grows curSeg by 3. The cursor then moves to the end of the
                        // document's last line.
                        int curLines = doc.LineCount;
                        ExDocumentIFTxt.Insert(doc, pos_, reader.Value);
                        if(doc.LineCount != curLines)
                        {
                            pos_.Line = doc.LineCount - 1;
                            pos_.Column = ExDocumentIFLine.GetLineLength(doc, pos_.Line);
                            if(curSeg != null) curSeg.Length += (reader.Value.Length - S.ENL.Length * (doc.LineCount - curLines));
                        }
                        else
                        {
                            pos_.Column += reader.Value.Length;
                            if (curSeg != null) curSeg.Length += (reader.Value.Length);
                        }
                        break;

                    case XmlNodeType.EndElement:
                        // Every end element reaches endFormatInfo, which does nothing while no
                        // format is open, as for the closing root element of balanced markup.
                        endFormatInfo(reader.Name);
                        break;
                }

                next = reader.Read();
            }
        }

        protected abstract void ImgRead(XmlTextReader reader, DocumentIF doc);

        /// <summary>
        /// Called once per character offset while writing. current is the format range in effect,
        /// and last holds the styles whose elements are open. When current ends at offset, the next
        /// range is taken: if it starts right here, elements it does not share are closed and its
        /// style is opened; otherwise the ended style is closed. After the final range everything
        /// closes and Regular is returned. When current only starts here, its missing styles are
        /// opened. The result is the new set of open styles.
        /// </summary>
        protected System.Drawing.FontStyle setXmlFormats(XmlTextWriter writer, int offset, FormatInformation[] formats, ref int pos, ref FormatInformation current, System.Drawing.FontStyle last)
        {
            if (current != null)
            {
                var style = fmtToFontStyle(current);
                if(current.Start + current.Length == offset)
                {
                    if (pos < formats.Length - 1) 
                    {
                        current = formats[++pos];
                        if (current.Start == offset) 
                            style = fmtToFontStyle(current);
                    }
                    else
                    {
                        current = null;
                        endXmlFormat(writer, FontStyle.Regular, last);
                        return FontStyle.Regular;
                    }

                    if (current != null && current.Start == offset)
                    {
                        last = endXmlFormat(writer, style, last);
                        startXmlFormat(writer, style, last);
                        last = style;
                    }
                    else
                    {
                        endXmlFormat(writer, style, last);
                        last &= ~style;
                    }
                }
                else if (current.Start == offset)
                {
                    startXmlFormat(writer, style, last);
                    last |= style;
                }
            }
            return last;
        }

        protected void startXmlFormat(XmlTextWriter writer, FontStyle newstyle, FontStyle laststyle)
        {
            // Because & binds tighter than ^, toAdd reduces to newstyle & ~laststyle, so only
            // styles not yet open get elements. They open in the order b, i, u, flash, and the
            // closing overload closes them in the reverse order, so the elements nest. Strikeout
            // stands for flash here.
            var toAdd = (byte)newstyle & ((byte)newstyle & (byte)laststyle) ^ (byte)newstyle;
            if ((toAdd & (byte)FontStyle.Bold) == (byte)FontStyle.Bold) startXmlFormat(writer, "b", FontStyle.Bold);
            if ((toAdd & (byte)FontStyle.Italic) == (byte)FontStyle.Italic) startXmlFormat(writer, "i", FontStyle.Italic);
            if ((toAdd & (byte)FontStyle.Underline) == (byte)FontStyle.Underline) startXmlFormat(writer, "u", FontStyle.Underline);
            if ((toAdd & (byte)FontStyle.Strikeout) == (byte)FontStyle.Strikeout) startXmlFormat(writer, FlashTag, FontStyle.Strikeout);
        }

        private void startXmlFormat(XmlTextWriter writer, string tag, FontStyle fs)
        {
            writer.WriteStartElement(tag);
            formatqueue_.Enqueue(fs);
        }

        protected void endXmlFormat(XmlTextWriter writer)
        {
            writer.WriteFullEndElement();
            formatqueue_.Dequeue();
        }

        protected FontStyle endXmlFormat(XmlTextWriter writer, FontStyle newstyle, FontStyle laststyle)
        {
            // Because & binds tighter than ^, closing reduces to laststyle & ~newstyle, the open
            // styles that the new range drops; if the two sets are equal, everything closes. If
            // any queued style other than the last one in the queue is missing from newstyle, all
            // open styles close, since an element opened earlier encloses the later ones. Example:
            // last Bold|Italic, new Bold and queue [Bold, Italic] close only Italic and return
            // Bold. The queue is rebuilt in its old order, and the result is the styles left open.
            var closing = (byte)laststyle & ((byte)newstyle & (byte)laststyle) ^ (byte)laststyle;
            if(((byte)laststyle ^ ((byte)newstyle)) == 0) closing = (byte)laststyle;

            if (formatqueue_.Count > 0)
            {
                var requeued = new Queue<FontStyle>();
                while (formatqueue_.Count > 1)
                {
                    var testStyle = formatqueue_.Dequeue();
                    if (((byte)newstyle & (byte)testStyle) != (byte)testStyle) closing = (byte)laststyle;
                    requeued.Enqueue(testStyle);
                }
                requeued.Enqueue(formatqueue_.Dequeue());
                formatqueue_ = requeued;
            }

            if ((closing & (byte)FontStyle.Strikeout) == (byte)FontStyle.Strikeout) endXmlFormat(writer);
            if ((closing & (byte)FontStyle.Underline) == (byte)FontStyle.Underline) endXmlFormat(writer);
            if ((closing & (byte)FontStyle.Italic) == (byte)FontStyle.Italic) endXmlFormat(writer);
            if ((closing & (byte)FontStyle.Bold) == (byte)FontStyle.Bold) endXmlFormat(writer);

            return laststyle ^ ((FontStyle)closing);
        }

        protected FontStyle fmtToFontStyle(FormatInformation fmt)
        {
            // The flash state lives in the background colour, so it is carried as the Strikeout
            // bit. A font that is itself struck out is therefore also written with the flash tag.
            var fs = fmt.Font.Style;
            if(fmt.BgColor == FLASHCOLOR) fs |= FontStyle.Strikeout;
            return fs;
        }

        public override DocumentIF RawToDoc(string data)
        {
            var res = new Document(ct, DefaultFont, DefaultBackColor, DefaultForeColor);
            var text = data;

            // Undo recording is off while the parsed content is inserted, so UndoStack.Push
            // records none of the parse's edits.
            res.UndoStack.AcceptChanges = false;
            // WhitespaceHandling.All keeps whitespace nodes, so spaces and line breaks between
            // elements become text. A null XmlResolver resolves no external resources.
            var read = new XmlTextReader(new StringReader(text)) { WhitespaceHandling = WhitespaceHandling.All, XmlResolver = null };
            pos_ = DocPosFac.Create(0, 0);
            try
            {
                createContent(read, res);
                setFormats(res);

            }
            catch (XmlException)
            {
                // Malformed markup discards any partial content and formats and keeps the whole
                // input as plain text.
                formats_.Clear();
                res.Clear();
                ExDocumentIFTxt.Insert(res, 0, 0, text);
            }
            res.UndoStack.AcceptChanges = true;
            clear();

            return res;
        }

        public override string DocToRaw(DocumentIF doc)
        {
            if (doc.ContentType == ct) return DocToRaw2(doc);
            return ExDocumentIFTxt.GetText(doc);
        }

        protected string DocToRaw2(DocumentIF doc)
        {
            FormatInformation curFmt = null;
            FontStyle laststyle = FontStyle.Regular;
            DocPosAbs curPos = null;
            int curRealOffset = 0, curFmtPos = 0, curMaker = 0, curFmtOffset = 0;

            var res = new StringBuilder();
            var writer = new XmlTextWriter(new StringWriter(res));

            var text = ExDocumentIFTxt.GetText(doc);
            FormatInformation[] fmts = doc.RawFormats;
            if (fmts.Length > 0) curFmt = fmts[0];
            var imgps = ExDocumentIFImg.GetImagePositions(doc);
            if(imgps.Count > 0)
            {
                curPos = imgps[0];
                // The offset from GetTextOffsetWONLCR is raised by S.ENL's length once per
                // preceding line to match curRealOffset, which counts every character of the text,
                // line breaks included.
                curFmtOffset = ExDocumentIFTxt.GetTextOffsetWONLCR(doc, curPos) + (curPos.Line * S.ENL.Length);
            }
            writer.WriteStartElement("text");
            //insert and close formatinfo and markers adequately
            //reading order is by lines top to bottom and within a line left to right
            for (int i = 0; i < text.Length; i++)
            {
                if (curPos != null && curFmtOffset == curRealOffset)
                {
                    // Several images can sit at one offset, so all of them are written before the
                    // character there. After the last image, curMaker moves past the list so the
                    // remainder loop writes nothing more. The cast throws for an image that is not
                    // a T.
                    while (curFmtOffset == curRealOffset)
                    {
                        ImgWrite(writer, (T)(object)ExDocumentIFImg.GetImages(doc, curPos, 1)[0].Image);
                        if (curMaker < imgps.Count - 1)
                        {
                            curPos = imgps[++curMaker];
                            curFmtOffset = ExDocumentIFTxt.GetTextOffsetWONLCR(doc, curPos) + (curPos.Line * S.ENL.Length);
                        }
                        else
                        {
                            curPos = null;
                            ++curMaker;
                            break;
                        }
                    }
                }

                // A line break is copied one character at a time as long as the text matches
                // S.ENL, and i skips what was copied. Formats are updated after a break, at the
                // offset of the next line's first character, while other characters update formats
                // before they are written.
                if (text[i] == S.ENL[0])
                {
                    int k = 0;
                    for(; k < S.ENL.Length; ++k)
                    {
                        if (text[i + k] != S.ENL[k]) break;
                        writer.WriteString(text[i + k].ToString());
                        ++curRealOffset;
                    }
                    i += k - 1;
                    laststyle = setXmlFormats(writer, curRealOffset, fmts, ref curFmtPos, ref curFmt, laststyle);
                }
                else
                {
                    laststyle = setXmlFormats(writer, curRealOffset, fmts, ref curFmtPos, ref curFmt, laststyle);

                    writer.WriteString(text[i].ToString());
                    ++curRealOffset;
                }
            }
            // Closes every element still open. Images positioned after the last character are then
            // written by the remainder loop.
            if(curFmt != null) endXmlFormat(writer, FontStyle.Regular, laststyle);
            //remainder
            while (curMaker < imgps.Count)
            {
                curPos = imgps[curMaker++];
                ImgWrite(writer, (T)(object)ExDocumentIFImg.GetImages(doc, curPos, 1)[0].Image);
            }
            // The hook writes inside the root element, just before it closes.
            DocToRawHoook(doc, writer);
            writer.WriteFullEndElement();

            return res.ToString();
        }

        //hook which allows specialized in between proccessing of the produced raw xml output
        protected abstract void DocToRawHoook(DocumentIF doc, XmlTextWriter writer);

        protected abstract FieldType getFieldType(string type);
        protected abstract string getXmlTagType(FieldType type);
        protected abstract void ImgWrite(XmlWriter writer, T image);
    }
}
