/*
 * Counts non-overlapping occurrences of sub in a string. After each match the search resumes past
 * it, so "aaaa" with "aa" gives 2.
 */
namespace Telvinia.Component
{
    public class StringCount : StringMetric
    {
        public string sub { get; private set; }
        public StringCount(string sub) => this.sub = sub;
        public int go(string s)
        {
            int pos = 0, cnt = 0;

            while (pos < s.Length && (pos = s.IndexOf(this.sub, pos)) != -1)
                { cnt++; pos += this.sub.Length; }

            return cnt;
        }
    }
}
