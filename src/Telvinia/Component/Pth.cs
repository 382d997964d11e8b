using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>A path as a list of segments with its separator; every change gives a new Pth.</summary>
    public class Pth
    {
        public Pth(char sep) : this(sep, new List<string>()) { }

        public Pth(char sep, List<string> segs)
        {
            this.sep = sep;
            this.segs = segs;
        }

        private readonly char sep;

        public List<string> segs { get; }

        public int Count => segs.Count;

        public string conc => string.Join(sep.ToString(), segs);

        public string i1 => conc;

        public string FirstOrEmpty => Count > 0 ? segs[0] : "";

        public string LastOrEmpty => Count > 0 ? segs[Count - 1] : "";

        public Pth Append(string seg) => new Pth(sep, segs.Concat(new[] { seg }).ToList());

        public Pth SubtractFromFrnt(int n) => new Pth(sep, segs.Skip(n).ToList());

        /// <summary>What is left of the longer path p once this path (its ancestor) is taken off its front.</summary>
        public Pth SubtractFromFrnt(Pth p) => p.SubtractFromFrnt(Count);

        public Pth SubtractFromBack(int n) => new Pth(sep, segs.Take(Count - n).ToList());

        public Pth FromBack(int n) => new Pth(sep, segs.Skip(Count - n).ToList());

        /// <summary>This path is a proper prefix of p.</summary>
        public bool isAncestor(Pth p) => Count < p.Count && BelnerenPth.I.inCommon(this, p) == Count;

        /// <summary>p is one segment below this path.</summary>
        public bool isChild(Pth p) => p.Count == Count + 1 && isAncestor(p);

        public override string ToString() => conc;
    }
}
