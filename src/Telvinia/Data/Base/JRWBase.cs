using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// gemeinsame Basis von JSON-Leser und -Schreiber
    /// </summary>
    public abstract class JRWBase
    {
        /// <summary>
        /// Zeichen, die in JSON-Strings maskiert werden, und ihr Zeichen nach dem '\'
        /// </summary>
        protected static readonly Dictionary<char, char> charToMasked2 = new Dictionary<char, char>
        {
            { '"', '"' }, { '\\', '\\' }, { '\b', 'b' }, { '\f', 'f' }, { '\n', 'n' }, { '\r', 'r' }, { '\t', 't' }
        };
    }
}
