/*
 * JSON string value, kept read-only in s.
 */
namespace Telvinia.Data.Base
{
    public class JStr : J
    {
        public string s { get; private set; }
        public JStr(string s) { this.s = s; }
    }
}
