/*
 * Turns XML text into a token collection by letting the collection consume characters from a
 * source until the named sub-stream ends. The string overload wraps the text as the only entry,
 * stored under the empty key.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class XmlSequencer
    {
        public xSeqColl Read(CharSourceIF s, string sub)
        {
            xSeqColl res = new xSeqColl();
            // Each treatchar call has to advance the source, or this loop would not reach EOF.
            while (!s.EOF(sub))
            {
                res.treatchar(s, sub);
            }
            return res;
        }
        public xSeqColl Read(string bas)
        {
            return Read(new CharSourceString(new Dictionary<string, string> { { "", bas } }), "");
        }
    }
}
