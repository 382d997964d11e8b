using System.Text;
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    /// <summary>
    /// Case changes of chars and strings by the rules of a culture.
    /// </summary>
    public static class ExCasing
    {
        public static char ToUpper(this char c, Cul cul)
        {
            return char.ToUpper(c, cul.SGCul);
        }

        public static char ToLower(this char c, Cul cul)
        {
            return char.ToLower(c, cul.SGCul);
        }

        /// <summary>
        /// Upper case letters become lower case, all other chars upper case.
        /// </summary>
        public static string Invert(this string s, Cul cul)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
                sb.Append(char.IsUpper(c) ? c.ToLower(cul) : c.ToUpper(cul));
            return sb.ToString();
        }
    }
}
