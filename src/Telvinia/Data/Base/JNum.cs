/*
 * JSON number with both a long and a double view; the double constructor sets isGleit and
 * truncates the long toward zero, so -2.7 gives -2.
 */
namespace Telvinia.Data.Base
{
    public class JNum : J
    {
        /// <summary>Gleitkommazahl (mit '.' oder Exponent geschrieben)</summary>
        public bool isGleit { get; private set; }
        public double getDBL { get; private set; }
        public long GetLNG { get; private set; }

        public JNum(long l)
        {
            GetLNG = l;
            getDBL = l;
        }

        public JNum(double d)
        {
            isGleit = true;
            getDBL = d;
            GetLNG = (long)d;
        }
    }
}
