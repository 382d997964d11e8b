using Telvinia.Str;
using Xunit;

namespace TelviniaTE.Tests
{
    // The fuzzy-match metric behind TM suggestions: 1 for equal texts, lower the more the q-grams differ.
    public class StrMetricTests
    {
        [Fact]
        public void QGramDistanceRanksCloserTextsHigher()
        {
            Assert.Equal(1f, StrMetricQGrams1.I.DistFlt("Motor start", "Motor start"));
            float close = StrMetricQGrams1.I.DistFlt("Motor start", "Motor stop");
            float far = StrMetricQGrams1.I.DistFlt("Motor start", "Pumpe aus");
            Assert.True(close < 1f && far < close, $"close={close} far={far}");
            Assert.Equal(1f, StrMetricQGrams1.I.DistFlt("  Ventil ", "Ventil"));
        }

        // a q-gram in both texts, more often in one, counts its surplus once: 20 q-grams, 6 of them unmatched
        [Fact]
        public void RepeatedQGramCountsItsSurplusOnce()
        {
            Assert.Equal(0.7f, StrMetricQGrams1.I.DistFlt("Pumpe Pumpe", "Pumpe"));
        }
    }
}
