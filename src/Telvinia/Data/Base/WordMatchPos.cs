/*
 * Records where a term sits in a text as an inclusive range from first to last position, together
 * with the percentage of the text it covers and the position unit. The public constructor always
 * counts in words and sets Percent. The internal one takes the unit but leaves Percent at zero, so
 * objects built through it carry no percentage.
 */
using System;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Der Bereich, den ein Term in einem Text einnimmt.
    /// </summary>
    public sealed class WordMatchPos
    {
        /// <summary>
        /// erste Wortposition
        /// </summary>
        public int FrstIndex { get; private set; }
        /// <summary>
        /// letzte Wortposition
        /// </summary>
        public int LastIndex { get; private set; }
        /// <summary>
        /// Anzahl der zwischen FrstIndex und LastIndex liegenden Wörter einschließlich FrstIndex und LastIndex
        /// </summary>
        public int WordCount { get { return (this.LastIndex - this.FrstIndex) + 1; } }

        /// <summary>
        /// Wieviel Prozent des Textes sind zusammengefaßt vom Term belegt?
        /// </summary>
        public int Percent { get; private set; }
        /// <summary>
        /// Either word or letter, matching what getWordPosIndexType picks for a culture; the public
        /// constructor always uses word.
        /// </summary>
        public WordMatchPosType wpit { get; private set; }

        /// <summary>
        /// Innerhalb des Textes belegt der Term eine gewisse Menge an aufeinanderfolgenden Wörtern. Die Liste ist sortiert.
        /// Es muß hier also eine Wortposition angebgeben werden, an der der Term beginnt und eine, an
        /// der er endet sowie eine Prozentzahl, die angibt, wieviel Prozent des Textes vom Term eingenommen werden.
        /// </summary>
        /// <param name="frst">erste Wortposition</param>
        /// <param name="last">letzte Wortposition</param>
        /// <param name="perc">Der prozentuale Anteil</param>
        public WordMatchPos(int frst, int last, int perc)
            : this(frst, last, WordMatchPosType.word)
        {
            // Set after the chained constructor has run, because that constructor has no
            // percentage parameter.
            this.Percent = perc;
        }

        /// <summary>
        /// frst and last are stored as given. WordCount assumes frst is not greater than last; for
        /// example, frst 2 and last 4 give 3 words.
        /// </summary>
        internal WordMatchPos(int frst, int last, WordMatchPosType wpit)
        {
            this.wpit = wpit;
            this.FrstIndex = frst;
            this.LastIndex = last;
        }



        /// <summary>
        /// Das ausgefüllte Objekt aus Wortpositionen und Wortzahl wird als lesbarer String zurückgegeben
        /// </summary>
        /// <returns>lesbarer String aus dem Wortanfang, der Wortzahl und dem Wortende</returns>
        public override string ToString()
        {
            // First 2 and last 4 print as <2-3-4>, the middle figure being WordCount.
            return ExString.exFmt("<{0}-{1}-{2}>", this.FrstIndex, this.WordCount,this.LastIndex);
        }

    }
}
