/*
 * One text key: its path and the text for each file key. ToString gives the path followed by file:
 * text pairs, for example en.json: Hi, de.json: Hallo.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class LokRow
    {
        public Pth Pth { get; private set; }
        public Dictionary<string, string> FileToClls { get; private set; }

        public LokRow(IEnumerable<KeyValuePair<string, string>> txts, Pth key)
        {
            Pth = key;
            FileToClls = ExDic.ExtoDicNrm(txts);
        }

        public override string ToString()
        {
            return $"{Pth}: {ExString.exJoin(", ", FileToClls.Select(p => $"{p.Key}: {p.Value}"))}";
        }
    }
}
