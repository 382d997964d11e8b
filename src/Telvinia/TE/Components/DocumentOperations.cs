using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data;
using Telvinia.Data.RalroRix;
using Telvinia.Str;
using Telvinia.Data.Base;
using System.Linq;

namespace Telvinia.TE.Components
{
    /// <summary>
    /// Intelligent functions which do eg. capitalizeWords and such
    /// </summary>
    public static class DocumentOperations
    {
        #region Capitalization of words

        /// <summary>
        /// Capitalize all words even if line is merged, ie same content
        /// </summary>
        public static void CapitalizeWords(this DocumentIF doc, Cul cul)
        {
            CapitalizeWords(doc, DocPosFac.Create(0, 0), DocPosFac.Create(doc.LineCount - 1, doc.GetLineLength(doc.LineCount - 1)), cul);
        }

        /// <summary>
        /// Capitalize all words (start..end) even if line is merged, ie same content
        /// </summary>
        public static void CapitalizeWords(this DocumentIF doc, DocPosAbs start, DocPosAbs end, Cul cul)
        {
            int offset = doc.GetTextOffsetWONLCR( start);
            int length = doc.GetTextOffsetWONLCR( end) - offset;

            foreach (WordEntry txtword in doc.GetTextBufferText( offset, length).SplitWordsExact())
            {
                CapitalizeCharUncCapOthers( doc, txtword, offset, cul);
            }
        }

        /// <summary>
        /// Capitalize only the first word of the doc, even if doc is merged, ie same content
        /// </summary>
        public static void CapitalizeFirstWord(this DocumentIF doc, Cul cul)
        {
            List<WordEntry> w = doc.GetTextBufferText( 0, doc.GetTextBufferText().Length).SplitWordsExact();
            
            if (w.Count > 0)
                CapitalizeCharUncCapOthers( doc, w[0], 0, cul);
        }

        /// <summary>
        /// Capitalizes one word at position soff in textbuffer (clips word boundaries)
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="w"></param>
        /// <param name="soff"></param>
        private static void CapitalizeCharUncCapOthers(this DocumentIF doc, WordEntry w, int soff, Cul cul)
        {
            if (w.word[0].exIsLetter())
                doc.TextBufferReplace(soff + w.offset, w.word[0].ToUpper(cul));

            for (int i = 1; i < w.word.Length; i++)
            {
                doc.TextBufferReplace( soff + w.offset + i, w.word[i].ToLower(cul));
            }
        }

        /// <summary>
        /// Capitalizes one char at position soff in textbuffer (clips word boundaries)
        /// </summary>
        private static void CapitalizeChar(this DocumentIF doc, WordEntry w, int soff, Cul cul)
        {
            if (w.word[0].exIsLetter())
                doc.TextBufferReplace(soff + w.offset, w.word[0].ToUpper(cul));
        }

        #endregion

        /// <summary>
        /// Returns the GS[] of all words in line seg order, can contain following WS
        /// </summary>
        public static GeneralSelection[] getAllWordIndices(this DocumentIF doc, int line, bool TrailingWS)
        {
            GeneralSelection gIL = doc.getLineIndices(line);

            return (doc.GetTextBufferText(gIL.Start, gIL.Length).SplitWordsIncludeTrailingWhitespace(TrailingWS).Select(p => SelectionFactory.CreateFromStartAndStop(gIL.Start + p.offset, gIL.Start + p.offset + p.word.Length, -1)).ToArray());
        }

    }
}
