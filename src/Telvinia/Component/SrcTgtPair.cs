/*
 * Pairs a source value with a target value, both fixed by the constructor, and formats them around
 * an arrow; IntPair specialises it for int.
 */
using System.Collections.Generic;

namespace Telvinia.Component
{
    public class IntPair : SrcTgtPair<int> { public IntPair(int s, int t) : base(s, t) { } }

    public class SrcTgtPair<T>
    {
        public SrcTgtPair(T s, T t) { this.Src = s; this.Tgt = t; }
        public T Src { get; private set; }
        public T Tgt { get; private set; }

        public override string ToString()
        {
            return ExString.exFmt(" {0} --> {1}", this.Src, this.Tgt);
        }

        /// <summary>
        /// Built afresh on every read, so editing the returned list leaves the pair unchanged.
        /// </summary>
        public List<T> asList { get { return new List<T> { this.Src, this.Tgt }; } }
    }
}
