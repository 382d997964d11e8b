/*
 * Row models for a list of similar translations. Each entry holds the similarity method, a score,
 * the text and culture pairs, the project and the content type, and exposes them as table columns
 * through the indexer, with Length giving the column count. The base supplies eight columns.
 * SimTrnTM adds the change date, change user and temporary flag as columns 8 to 10, and orders
 * entries by descending similarity, then by the newest change first.
 */
using System;
using Telvinia.Component;
using System.Windows.Forms;
using Telvinia.Resources;

namespace Telvinia.Data.Base{
    public abstract class SimTrnBase : IComparable {
        public string SimilarityMethod { get; private set; }
        public double Similarity { get; private set; }
        /// <summary>
        /// Scales the similarity fraction to a whole percentage by truncation, so 0.876 gives 87
        /// and is never rounded up.
        /// </summary>
        public int SimPercent { get { return (int)Math.Truncate(this.Similarity * 100D); } }
        public TxtPair tp { get; private set; }
        public CulPair cp { get; private set; }
        public string Project { get; private set; }
        public TEContentType ContentType { get; private set; }
        public virtual int Length { get { return 8; } }
        public SimTrnBase(string method, double v, TxtPair tp, CulPair cp, string project, TEContentType ct) {
            this.SimilarityMethod = method;
            this.Similarity = v;
            this.tp = tp;
            this.cp = cp;
            this.Project = project;
            this.ContentType = ct;
        }
        public virtual object this[int i] {
            get {
                switch (i) {
                    case 0: return this.SimilarityMethod;
                    case 1: return this.SimPercent;
                    // Columns 2 and 4 hold the values GetNationalFlag builds from each culture's
                    // FlagStr2.
                    case 2: return this.cp.Src.FlagStr2.GetNationalFlag();
                    case 3: return this.tp.Src;
                    case 4: return this.cp.Tgt.FlagStr2.GetNationalFlag();
                    case 5: return this.tp.Tgt;
                    case 6: return this.Project;
                    case 7: return this.ContentType.ToString();
                    // Columns past Length return placeholders of the kinds SimTrnTM fills in: null
                    // for the date and the user, and false for the temporary flag.
                    case 8: return null;
                    case 9: return null;
                    case 10: return false;
                    default: return null;
                }
            }
        }
        public abstract int CompareTo(object obj);

    }

    public sealed class SimTrnDS : SimTrnBase {
        public SimTrnDS(string method, int compressid, TxtPair tp, CulPair cp, string project, TEContentType ct) : base(method, compressid, tp, cp, project, ct) {
        }
        public override object this[int i] {
            get { return base[i]; }
        }
        /// <summary>
        /// All SimTrnDS entries compare as equal, so a sort does not decide their relative order.
        /// </summary>
        public override int CompareTo(object obj) { return 0; }
    }

    public sealed class SimTrnTM : SimTrnBase {

        public SimTrnTM(string method, double v, bool isTemp, TxtPair tp, CulPair cp, string project, TEContentType ct, DateTime chd, string chu)
            : base(method, v, tp, cp, project, ct)
        {
            this.isTemp = isTemp;
            this.ChD = chd;
            this.ChU = chu;
        }
        public override int Length { get { return 11; } }

        public override object this[int i] {
            get {
                switch (i) {
                    case 0: case 1: case 2: case 3: case 4: case 5: case 6: case 7: return base[i];
                    // The change date is formatted with the current culture taken from
                    // LanguageTexts.
                    case 8: return this.ChD.ToString((System.Globalization.CultureInfo)LanguageTexts.DefaultTexts.getCurrentCulture());
                    case 9: return this.ChU;
                    case 10: return this.isTemp;
                    default: return null;
                }
            }
        }
        public bool isTemp { get; private set; }
        public DateTime ChD { get; private set; }
        public string ChU { get; private set; }

        /// <summary>
        /// Comparing a with this, rather than this with a, reverses the order: higher similarity
        /// comes first, and for equal similarity the later change date comes first. So 0.9 sorts
        /// before 0.8, and of two entries at 0.9 the more recently changed one comes first. Any
        /// object that is not a SimTrnTM throws ArgumentException.
        /// </summary>
        public override int CompareTo(object obj) {
            SimTrnTM a = obj as SimTrnTM;
            if (a == null) throw new ArgumentException();

            if (a.Similarity.Equals(this.Similarity))
                 return a.ChD.CompareTo(this.ChD);
            else return a.Similarity.CompareTo(this.Similarity);
        }
    }



}
