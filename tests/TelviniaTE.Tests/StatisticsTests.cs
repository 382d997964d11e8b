using Telvinia.Component;
using Xunit;

namespace TelviniaTE.Tests
{
    // The percentages of the statistics: a part (e.g. netto words) as a share of a total (translated words).
    public class StatisticsTests
    {
        [Fact]
        public void PercentOfTotal()
        {
            Assert.Equal(25, exMathTemp01.GetPerc(200, 50));
            Assert.Equal(0, exMathTemp01.GetPerc(0, 5));
            Assert.Equal(115.0, exMathTemp01.GetPerc(1.0, 1.15), 6);
        }
    }
}
