/*
 * JSON true or false, held read-only in b.
 */
namespace Telvinia.Data.Base
{
    public class JBool : J
    {
        public bool b { get; private set; }
        public JBool(bool b) { this.b = b; }
    }
}
