using System.Linq;
using Telvinia.Component;
using Xunit;

namespace TelviniaTE.Tests
{
    // Term matching compares a term with every run of continuous words of a segment (DocSplit).
    public class TermMatchTests
    {
        [Fact]
        public void EveryRunOfWordsUpToTheLongestTerm()
        {
            var runs = exMathTemp01.getSectionIndicesLen(4, 2).Select(p => (p.Key, p.Value)).ToList();
            Assert.Equal(new[] { (0, 1), (0, 2), (1, 1), (1, 2), (2, 1), (2, 2), (3, 1) }, runs);
        }
    }
}
