/*
 * Gives an integer source/target pair the name ThreshholdPair and adds nothing beyond the
 * SrcTgtPair constructor.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class ThreshholdPair : SrcTgtPair<int>
    {
        public ThreshholdPair(int s, int t) : base(s, t) { }
    }
}
