using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>Equates paths by their segments.</summary>
    public class BelnerenPth : IEqualityComparer<Pth>
    {
        public static readonly BelnerenPth I = new BelnerenPth();

        public bool Equals(Pth x, Pth y) => x.segs.SequenceEqual(y.segs);

        public int GetHashCode(Pth obj) => obj.conc.GetHashCode();

        /// <summary>Number of leading segments the two paths share.</summary>
        public int inCommon(Pth x, Pth y)
        {
            int i = 0;
            while (i < Math.Min(x.Count, y.Count) && x.segs[i] == y.segs[i])
                i++;
            return i;
        }
    }
}
