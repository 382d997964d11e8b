using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.RalroRix
{
    /// <summary>
    /// TextParserFacotyTalk enables the format for a FactoryTalk supported raw string.
    /// Which in turn is needed to save and parse the resulting factory talk field encoded string into a more readable one back into the raw desired format again.
    /// Consequently it allows user to read custom TIA messages, although on the FactoryTalk screen this information 
    /// is not lost due to the FactoryTalk field assist parsing mechanism which places a respective readout value at the
    /// desired position ( stored in raw format as /*...*/ ).
    /// </summary>
    public class TextParserFacTalk : TextParserBase
    {
        public TextParserFacTalk() : base(TEContentType.FacTalk) { }

        /// <summary>
        /// DocToRaw converts a given document into it's respective raw counterpart.
        /// </summary>
        /// <param name="doc">the actual document</param>
        /// <returns>a raw string</returns>
        public override string DocToRaw(DocumentIF doc)
        {
            string text = ExDocumentIFTxt.GetText(doc);
            List<DocPosAbs> poss = ExDocumentIFImg.GetImagePositions(doc);
            var imgs = ExDocumentIFImg.GetImages(doc).ToList();
            for (int i = 0; i < poss.Count; ++i)
            {
                var index = poss.Count() - i - 1;
                var raw = imgs[index].Image.Raw;
                var pos = ExDocumentIFLine.GetLineStart(doc, poss[index].Line);
                var offs = 2 * poss[index].Line;
                text = text.Insert(pos + offs + poss[index].Column - index, raw);
            }
            return text;
        }

        public override DocumentIF RawToDoc(string raw)
        {
            var doc = new Document(TEContentType.FacTalk, DefaultFont, DefaultBackColor, DefaultForeColor);

            if (raw.Contains("/*"))
            {
                string curSeg = "";
                bool img = false;
                for (int i = 0; i < raw.Count(); ++i)
                {
                    if (img)
                    {
                        if (i >= raw.Length - 1 || (raw.Substring(i, 2) == "/*"))
                        {
                            break;
                        }
                        else if (raw.Substring(i, 2) == "*/")
                        {
                            curSeg += raw[i];
                            curSeg += raw[i + 1];
                            doc.InsertAtEnd(new FieldImageFactoryTalkReplace(DefaultFont.Size, curSeg));
                            img = false;
                            curSeg = "";
                            ++i;
                            continue;
                        }
                        curSeg += raw[i];
                    }
                    else
                    {
                        if (i < raw.Length - 1 && raw.Substring(i, 2) == "/*")
                        {
                            doc.InsertAtEnd(curSeg);
                            curSeg = "";
                            curSeg += raw[i];
                            curSeg += raw[i + 1];
                            img = true;
                            ++i;
                            continue;
                        }
                        curSeg += raw[i];
                        if (i == raw.Length - 1) doc.InsertAtEnd(curSeg);
                    }
                }
                if (img)
                {
                    // an unclosed tag or a tag start inside a tag: the raw text stays whole, as plain text
                    doc = new Document(TEContentType.FacTalk, DefaultFont, DefaultBackColor, DefaultForeColor);
                    doc.InsertAtEnd(raw);
                }
            }
            else doc.InsertAtEnd(raw);
            return doc;
        }
    }
}
