using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// liest einen JSON-Wert aus einem String
    /// </summary>
    public class JReaderStr : JReader
    {
        public JReaderStr(string s, bool ignoreRest)
            : base(new CharSourceString(new Dictionary<string, string> { { string.Empty, s } }), string.Empty, ignoreRest)
        {
        }
    }
}
