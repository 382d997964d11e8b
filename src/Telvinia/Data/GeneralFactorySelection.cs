/*
 * Describes a document span as start and stop offsets plus an ID. SelectionFactory is the public
 * way to build one, since the constructors are internal; offset-and-length input becomes start and
 * stop before the constructor checks it. Afterwards Start, Length, Select and Reset move or resize
 * the span, and Select and Reset raise Changed.
 */
using System;

namespace Telvinia.Data {

    public static class SelectionFactory {

        /// <summary>
        /// Stop is offset plus length, so offset 3 and length 4 give the span 3 to 7. The default
        /// id of -1 matches NullID.
        /// </summary>
        public static GeneralSelection CreateFromOffsetAndLength(int offset, int length, int id = -1) {
            return CreateFromStartAndStop(offset, offset + length, id);
        }

        public static GeneralSelection CreateFromStartAndStop(int start, int stop, int id = -1) {
            return new GeneralSelection(start, stop, id);
        }

        public static GeneralSelection Create() {
            return new GeneralSelection();
        }
    }

    [Serializable]
    public class GeneralSelection : IDocSegment {
        #region Constants

        internal const int NullID = -1;

        #endregion Constants

        #region Constructors

        internal GeneralSelection() : this(0, 0) {
        }

        internal GeneralSelection(int start, int stop) : this(start, stop, 0) {
        }

        internal GeneralSelection(int start, int stop, int id) {
            // Rejects negative offsets and a start past the stop. Equal values are allowed and
            // make an empty span.
            if(start < 0 | stop < 0) throw new ArgumentException("index below zero!");
            if(start > stop) throw new ArgumentException("first ge/g second!");
            ID = id;
            Start = start;
            Stop = stop;
        }

        protected void onChanged() {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        #endregion Constructors

        #region Public Properties
        public int ID {
            get;
            internal set;
        }

        public Base.DocPosAbsRO StartPos {
            get {
                throw new NotSupportedException();
            }
            set {
                throw new NotSupportedException();
            }
        }

        public Base.DocPosAbsRO StopPos {
            get {
                throw new NotSupportedException();
            }
            set {
                throw new NotSupportedException();
            }
        }

        public event EventHandler Changed;

        /// <summary>
        /// Start is set first because its setter shifts Stop. Length then sets Stop to Start plus
        /// length, so the old length has no effect.
        /// </summary>
        public void Select(int offset, int length) {
            Start = offset;
            Length = length;
            Changed?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Moving Start to -1 and then setting Length to 0 leaves both Start and Stop at -1.
        /// </summary>
        public void Reset()  {
            Start = NullID;
            Length = 0;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The Start setter reads this field before overwriting it, so Stop shifts by the
        /// difference. For example, start 2 and Stop 5, then Start = 4, gives Stop 7.
        /// </summary>
        private int start;

        /// <summary>
        /// Setting the start moves the segment: its length stays.
        /// </summary>
        public int Start { get { return start; } set { Stop += value - start; start = value; } }

        public int Stop { get; set; }

        public int Length {
            get { return Stop - Start; }
            set { Stop = Start + value; }
        }

        public bool NotEmpty => Length > 0;

        public bool Empty => !NotEmpty;

        /// <summary>
        /// Spans are half-open: 2 to 5 and 5 to 8 don't intersect, because Stop 5 is not greater
        /// than the other start of 5.
        /// </summary>
        public bool Intersects(IDocSegmentRO o) {
            if(Start < o.Start)
                return Stop > o.Start;
            return Start < o.Start + o.Length;
        }

        public bool Intersects(int start, int stop) => Intersects(new GeneralSelection(start, stop));
        #endregion Public Properties

        #region IComparable
        /// <summary>
        /// Orders by Start and breaks ties by Stop, so 2 to 5 sorts before 2 to 7.
        /// </summary>
        public int CompareTo(object obj) {
            IDocSegmentRO o = obj as IDocSegmentRO;
            if(Start < o.Start)
                return -1;
            else if(Start > o.Start)
                return 1;
            else {
                if(Stop < o.Stop)
                    return -1;
                else if(Stop > o.Stop)
                    return 1;
                else
                    return 0;
            }
        }
        #endregion IComparable

        #region Clone
        /// <summary>
        /// The copy keeps the offsets and ID but has no Changed subscribers.
        /// </summary>
        public GeneralSelection Clone() {
            return new GeneralSelection(Start, Stop, ID);
        }
        #endregion Clone
    }
}
