/*
 * Text-side extensions for DocumentIF: insertion, removal, reading lines and the whole text,
 * masking for display, and conversion between buffer offsets and line/column positions. Two offset
 * conventions run through the file. WONLCR offsets count only line content, while W_NLCR offsets
 * also count each line's break characters, and each method takes line lengths from the matching
 * Lines.GetLength variant. Line text is read from TxtBuffer starting at the offset of column 0, so
 * it holds no images. getLineTexts then splits that image-free text back into segments at the
 * image positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Telvinia.Component;
using Telvinia.Data;
using Telvinia.Resources;
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    public static class ExDocumentIFTxt
    {
        public static void Replace(this DocumentIF doc, int line, int column, string text)
        {
            // Wraps line and column into a position for the position-based Replace.
            doc.Replace(DocPosFac.Create(line, column), text);
        }


        public static void Insert(this DocumentIF doc, int line, int column, FieldImageIF image)
        {
            doc.Insert(DocPosFac.Create(line, column), image);
        }

        public static DocPosAbs Insert(this DocumentIF doc, int line, int column, string text)
        {
            return doc.Insert(DocPosFac.Create(line, column), text);
        }

 

        public static DocPosAbs Insert(this DocumentIF doc, DocPosAbs pos, string text)
        {
            return doc.Insert(pos, text, false);
        }

        public static DocPosAbs InsertWONLCR(this DocumentIF doc, int offset, string text)
        {
            // The offset counts line content only and is converted to a position before inserting.
            return doc.Insert(doc.OffsetToTextPositionWONLCR(offset), text);
        }

        public static DocPosAbs InsertW_NLCR(this DocumentIF doc, int offset, string text)
        {
            // Same as InsertWONLCR, except that the offset also counts line-break characters.
            return doc.Insert(doc.OffsetToTextPositionW_NLCR(offset), text);
        }


        public static void RemoveWONLCR(this DocumentIF doc, int offsetStart, int offsetStop)
        {
            // Both ends are converted with the same convention, and a null from an out-of-range
            // offset is passed on to Remove.
            doc.Remove(doc.OffsetToTextPositionWONLCR(offsetStart), doc.OffsetToTextPositionWONLCR(offsetStop));
        }

        public static void RemoveW_NLCR(this DocumentIF doc, int offsetStart, int offsetStop)
        {
            doc.Remove(doc.OffsetToTextPositionW_NLCR(offsetStart), doc.OffsetToTextPositionW_NLCR(offsetStop));
        }

 
        public static void RemoveSelection(this DocumentIF doc)
        {
            // Does nothing when nothing is selected or the document is read-only.
            if (!doc.HasSelected || doc.ReadOnly)
            {
                return;
            }
            // The bounds are read before ResetSelection, so the removal uses the range that was
            // selected, whatever the reset leaves behind.
            var start = doc.SelectionStart;
            var end = doc.SelectionEnd;
            doc.ResetSelection();
            doc.Remove(start, end);
        }

        public static int GetTextOffsetWONLCR(this DocumentIF doc, DocPosAbs pos)
        {
            // The position goes through GetTextPosition before it is converted to a content-only
            // offset.
            return doc.PositionToTextOffsetWONLCR(doc.GetTextPosition(pos));
        }

        public static int GetTextOffsetW_NLCR(this DocumentIF doc, DocPosAbs pos)
        {
            return doc.PositionToTextOffsetW_NLCR(doc.GetTextPosition(pos));
        }

        public static List<string> GetLines(this DocumentIF doc)
        {
            var l = new List<string>();
            for (int line = 0; line < doc.LineCount; line++)
            {
                l.Add(doc.GetLine(line));
            }
            return l;
        }

        public static string GetLine(this DocumentIF doc, int line)
        {
            int length = doc.Lines.GetLengthWONLCR(line);
            // Reads the line from the buffer, starting at column 0 and running for its length
            // without the line break, so images are not part of the result.
            return doc.GetText(doc.PositionToTextOffsetWONLCR(DocPosFac.Create(line, 0)), length);
        }

        public static List<List<(int, string)>> getLineTextsAll(this DocumentIF doc)
        {
            var lines = new List<List<(int, string)>>();
            for (int i = 0; i < doc.LineCount; i++)
            {
                // One segment list per line, in line order, as built by getLineTexts.
                lines.Add(doc.getLineTexts(i));
            }
            return lines;
        }

        public static List<(int,string)> getLineTexts2(this DocumentIF doc, int line)
        {
            var isLF = false;
            var imgposl = doc.ImgColl.getPoss(line);
            var zeile = doc.GetLine(line);
            var textlength = zeile.Length;
            // isLF is false here, so the text length is not widened by the image count and
            // imgShift stays 0.
            if (isLF)
            {
                textlength += doc.GetImages(line).Count;
            }
            imgposl.Reverse();
            var l = new List<(int, string)>();
            int imgShift = 0;
            int removedLength = 0;
            foreach (var imgpos in imgposl)
            {
                var txt = zeile.Substring(imgpos.Column - 1 + imgShift);
                if (txt.exIsNotNullOrEmpty())
                {
                    // The segment's offset is the text length minus the part already cut off to
                    // its right, minus the segment itself.
                    l.Add((textlength - imgShift - removedLength - txt.Length, txt));
                }
                zeile = zeile.Substring(0, imgpos.Column - 1 + imgShift);
                if (isLF)
                {
                    imgShift++;
                }
                removedLength += txt.Count();
            }
            // The leading text is added last and the list is not reversed, so the segments come
            // out right to left.
            l.Add((0, zeile));
            return l;
        }

        /// <summary>
        /// get all texts of a line without images, generate a list containing texts and offsets of each text in given line
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static List<(int, string)> getLineTexts(this DocumentIF doc, int line)
        {
            List<DocPosAbs> imgposl = doc.ImgColl.getPoss(line);
            var zeile = doc.GetLine(line);
            var textlength = zeile.Length;
            imgposl.Reverse();
            var l = new List<(int, string)>();
            int removedLength = 0;
            // imgsLeft counts this image plus those to its left. The image's column minus the
            // images before it (imgsLeft - 1) is therefore its index in the image-free text.
            int imgsLeft = doc.GetImagePositions(line).Count;
            // Walks the images from right to left so that each cut leaves the text before it
            // untouched. This assumes getPoss lists them left to right before the Reverse.
            foreach (var imgpos in imgposl)
            {
                // Example: text "abcdef" with images at columns 2 and 5 (document ab·cd·ef). The
                // image at 5 cuts at 5-2+1=4, giving (4,"ef"). The image at 2 cuts at 2-1+1=2,
                // giving (2,"cd"). The rest gives (0,"ab").
                var txt = zeile.Substring(imgpos.Column - imgsLeft + 1);
                textlength -= txt.Length;
                // Empty segments between adjacent images or after a trailing image are skipped.
                // The leading segment at offset 0 is always added, even when it is empty.
                if (txt.exIsNotNullOrEmpty())
                {
                    l.Add((textlength, txt));
                }
                zeile = zeile.Substring(0, imgpos.Column - imgsLeft + 1);
                imgsLeft--;
                removedLength += txt.Count();
            }
            l.Add((0, zeile));
            // Reversing restores left-to-right order.
            l.Reverse();
            return l;
        }

        public static string GetText(this DocumentIF doc, GeneralSelection indices)
        {
            try
            {
                // Reads Length characters from buffer offset Start; any exception propagates
                // unchanged.
                return doc.GetText(indices.Start, indices.Length);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns data from the data buffer
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static string GetTextBufferText(this DocumentIF doc)
        {
            return doc.TxtBuffer.Text;
        }

        public static string GetTextBufferText(this DocumentIF doc, int pos, int length)
        {
            return doc.TxtBuffer.GetText(pos, length);
        }

        public static void TextBufferReplace(this DocumentIF doc, int pos, char ch)
        {
            doc.TxtBuffer.Replace(pos, ch);
        }

        public static string GetText(this DocumentIF doc)
        {
            StringBuilder sb = new StringBuilder();
            // Joins the lines with S.ENL between them and none after the last; images are not
            // included because each line comes from GetLine.
            for (int i = 0; i < doc.LineCount - 1; i++)
            {
                sb.Append(doc.GetLine(i) + S.ENL);
            }
            sb.Append(doc.GetLine(doc.LineCount - 1));
            return sb.ToString();
        }

        /// <summary>
        /// Retrieves interstice based on offset into buffer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="offset">based on buffer</param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string GetText(this DocumentIF doc, int offset, int length)
        {
            return doc.TxtBuffer.GetText(offset, length);
        }

        /// <summary>
        /// get line with masked blanks, tabs and linefeed in indicated format settings
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static string GetTextMasked(this DocumentIF doc, int line)
        {
            // Reads the line's raw buffer text, then masks it with its line index so that the
            // line-feed mark is added only to lines that are not last.
            string rawText = doc.GetText(doc.PositionToTextOffsetWONLCR( DocPosFac.Create(line, 0)), doc.Lines.GetLengthWONLCR(line));
            // text in buffer is raw text and need masking
            return doc.maskText(rawText, line);
        }

        public static string GetTextMasked(this DocumentIF doc, int offset, int length)
        {
            var rawText = doc.GetText( offset, length);
            // Masked as if it were the last line, so no line-feed mark is appended.
            return doc.maskText(rawText, doc.LineCount - 1);
        }

        public static string maskText(this DocumentIF doc, string rawText, int line)
        {
            // Without a session format the text is returned unchanged.
            if (doc.SessionDocumentFormat == null)
                return rawText;

            // Blanks are masked before the line-feed mark is appended, so the space in front of ¶
            // stays a real space.
            if (doc.SessionDocumentFormat.maskBlanks())
            {
                // replace blank space, ideographic space, thin space
                rawText = rawText.Replace(' ', '◦').Replace('\u2009', '·');
                rawText = rawText.Replace('\u3000', '◦');
            }

            // if not last line, mask line feed space
            if (doc.SessionDocumentFormat.maskLineFeeds() && line != doc.LineCount - 1)
            {
                // in edit form, line break char is not part of text and is not masked
                rawText += new string(new char[] { ' ', '¶' });
            }

            // Tabs are always replaced: by an arrow when masked, and otherwise by an em quad
            // (U+2001) so they still show as wide space.
            if (doc.SessionDocumentFormat.maskTabs())
            {
                rawText = rawText.Replace('\t', '→');
            }
            else
            {
                rawText = rawText.Replace('\t', '\u2001');
            }

            return rawText;
        }



        /// <summary>
        /// ignore line feed
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static DocPosAbs OffsetToTextPositionWONLCR(this DocumentIF doc, int offset)
        {
            // Walks the lines, subtracting each length. An offset equal to a line's length maps to
            // that line's end, not to the next line's start. Example: with lengths 3 and 2, offset
            // 3 gives (0,3) and offset 4 gives (1,1).
            int posLine = 0;
            for (int line = 0; line < doc.LineCount; line++)
            {
                int lineLength = doc.Lines.GetLengthWONLCR(line);
                if (offset == 0 && lineLength == 0)
                {
                    return DocPosFac.Create(posLine, 0);
                }
                if (posLine == doc.LineCount - 1 && offset == lineLength)
                {
                    return DocPosFac.Create(posLine, offset);
                }
                if (offset <= lineLength)
                {
                    return DocPosFac.Create(posLine, offset);
                }
                offset -= lineLength;
                posLine++;
            }
            // Offsets past the end of the last line yield null.
            return null;
        }

        /// <summary>
        /// consider line feed
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static DocPosAbs OffsetToTextPositionW_NLCR(this DocumentIF doc, int offset)
        {
            // Line lengths include break characters, so an offset equal to a length is the next
            // line's start. Example: with lengths 4 and 3, offset 4 gives (1,0) and offset 5 gives
            // (1,1).
            int offs = offset;
            int posLine = 0;
            for (int line = 0; line < doc.LineCount; line++)
            {
                int lineLength = doc.Lines.GetLengthW_NLCR(line);
                if (offs == 0 && lineLength == 0)
                {
                    return DocPosFac.Create(posLine, 0);
                }
                // On the last line, an offset equal to its length stays at that line's end. This
                // check runs before the next-line branch, so no position past the last line is
                // created.
                if (posLine == doc.LineCount - 1 && offs == lineLength)
                {
                    return DocPosFac.Create(posLine, offs);
                }
                if (offs < lineLength)
                {
                    return DocPosFac.Create(posLine, offs);
                }
                else if (offs == lineLength)
                {
                    return DocPosFac.Create(posLine + 1, 0);
                }
                offs -= lineLength;
                posLine++;
            }
            // Offsets beyond the whole text yield null.
            return null;
        }

        public static int PositionToTextOffsetWONLCR(this DocumentIF doc, DocPosAbs pos)
        {
            // Delegates to the line/column overload.
            return doc.PositionToTextOffsetWONLCR(pos.Line, pos.Column);
        }

        public static int PositionToTextOffsetW_NLCR(this DocumentIF doc, DocPosAbs pos)
        {
            return doc.PositionToTextOffsetW_NLCR(pos.Line, pos.Column);
        }
    }
}
