/*
 * Groups repetition statistics into classes of repeat counts. A raw dictionary maps a repeat count
 * to a WordText tally. CreatePower2 folds it into twelve buckets keyed by upper borders 1, 2, 4
 * and so on up to 1024, plus int.MaxValue. The grouped dictionary then turns each bucket into a
 * labelled KomprKlasse that runs from the previous border plus one up to its own border, the last
 * class being open-ended.
 */
namespace Telvinia.Data.Base
{
    using System.Collections.Generic;
    using System.Linq;
    using Telvinia.Component;

    // Interval aufeinanderfolgender Anzahl von Wiederholungen eines gleiches Textes.
    // Z.B. Interval: 2^1-2^1-1
    //      Werte: 2^1, 2^1+1, 2^1+1+1 bis <2^2

    public abstract class KomprKlasse
    {
        /// <summary>
        /// min and max are the inclusive repeat-count bounds of the class, and textSum and wordSum
        /// are the shown counts of the texts and words that fall in it.
        /// </summary>
        public virtual int min { get; protected internal set; }
        public virtual int max { get; protected internal set; }
        public virtual int textSum { get; protected internal set; }
        public virtual int wordSum { get; protected internal set; }
        public abstract string Text { get; }
        public override string ToString()
        {
            return Text;
        }
    }
    public class KomprKlasseRange : KomprKlasse
    {
        /// <summary>
        /// A class with a single value, like the first bucket 1 to 1, prints just "1".
        /// </summary>
        public override string Text =>
            min != max ?
                min + " - " + max :
                min + "";
    }
    public class KomprKlasseEmpty : KomprKlasse
    {
        public override string Text => "leer";
    }
    public class KomprKlasseMax : KomprKlasse
    {
        public override string Text => ">= " + min;
    }

    // Statistik über alle Texte, Ergebnis ist eine Liste 
    // mit Eigenschaften nur der Anzahl der Wiederholungen
    public class KompresscKollRaw : Dictionary<int, WordText>
    {
    }

    // Statistik über alle Texte
    public class KomprKlasseKollGrouped : Dictionary<int, WordText>
    {
        public allCount intNum { get; protected set; }
        public KomprKlasseKollGrouped()
        {
            upperIntervalBorders = new List<int>() { };
            intNum = new allCount();
        }
        public List<int> upperIntervalBorders { get; protected internal set; }

        /// <summary>
        /// Only shown counts are summed, and hidden ones are left out.
        /// </summary>
        public int getTotalText
        {
            get
            {
                var ret = 0;
                foreach (var y in this.Values)
                    ret += y.text.shown;
                return ret;
            }
        }
        public int getTotalWord
        {
            get
            {
                var ret = 0;
                foreach (var y in this.Values)
                    ret += y.word.shown;

                return ret;
            }
        }
        /// <summary>
        /// Takes the last key as its max and the previous key plus one as its min. With the twelve
        /// power-of-two borders this gives min 1025, so Text reads "&gt;= 1025". The code expects
        /// keys to enumerate in the ascending order in which CreatePower2 inserted them.
        /// </summary>
        public KomprKlasse getResultTextMax()
        {
            var i = this.Count - 1; // === Keys.Count -1 da kein Multiple-Dict
            //  4x x1, 5x x2, 6x x3 => Count = 3!

            return
                new KomprKlasseMax()
                {
                    min = i == 0 ? 1 : Keys.ToList()[i - 1] + 1,
                    max = Keys.ToList()[i],
                    textSum = this[Keys.ToList()[i]].text.shown,
                    wordSum = this[Keys.ToList()[i]].word.shown
                };
        }
        /// <summary>
        /// Example with keys 1, 2, 4: index 2 gives min 3 and max 4, shown as "3 - 4", and index 0
        /// gives min 1 and max 1. The last index is passed on to the open-ended class.
        /// </summary>
        public KomprKlasse getResultText(int index)
        {

            if (index == this.Count - 1)
                return getResultTextMax();


            return
                new KomprKlasseRange()
                {
                    min = index == 0 ? 1 : Keys.ToList()[index - 1] + 1,
                    max = Keys.ToList()[index],
                    textSum = this[Keys.ToList()[index]].text.shown,
                    wordSum = this[Keys.ToList()[index]].word.shown
                };
        }
        /// <summary>
        /// Every key but the last becomes a range, and the last becomes the open-ended class. An
        /// empty dictionary yields an empty array.
        /// </summary>
        public virtual KomprKlasse[] getResultsText()
        {
            var kL = new List<KomprKlasse>();
            for (var index = 0; index < this.Count - 1; index++) // all but last
                kL.Add(getResultText(index));

            if (this.Count > 0)
                kL.Add(getResultTextMax());

            return kL.ToArray();
        }
    }
    // Speziell die Zusammenfassungen in 1, 2^1=2, 2^2=4, 2^3=8, 2^4=16 ...

    public class KomprKlasseKollFac
    {
        public const int groupMax = 12; // Anzahl Gruppen

        public static KomprKlasseKollGrouped CreatePower2(KompresscKollRaw raw)
        {
            // Wiederholung                   1, 2     , 3-4      , 5-8      , 9-16       , 17-32        , 33-64        , 65-128         , 129-256          , 257-512           , 513-1024            , >1024 
            var ret = new KomprKlasseKollGrouped();
            // Adds 1 << i for i from 0 to 10, that is 1, 2, 4 up to 1024, which is eleven borders.
            for (var i = 0; i < groupMax - 1; i++)
                ret.upperIntervalBorders.Add(1 << i);

            // The twelfth border catches every larger repeat count.
            ret.upperIntervalBorders.Add(int.MaxValue);

            foreach (var i in ret.upperIntervalBorders)
                ret.Add(i, new WordText());

            // Each raw repeat count goes into the first border not smaller than it, for example 3
            // into 4, 5 into 8 and 2000 into int.MaxValue. Tallies landing in one bucket are added
            // together with WordText's + operator.
            foreach (var y in raw.Keys)
                foreach (var i in ret.upperIntervalBorders)
                    if (y <= i)
                    {
                        ret[i] += raw[y];
                        break;
                    }

            return ret;
        }
    }
}
