using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
    /// <summary>Explore strings (in the param) and break up the returned letter strings into sections (in TxtPairLetterRun).</summary>
    class StrDetectPlain : StrDetectAbs {
        public static readonly StrDetectPlain I = new StrDetectPlain();
        protected override List<(int pos, int len)> detectSecsTag(string s/*??*/) => new List<(int pos, int len)>();
    }
}
