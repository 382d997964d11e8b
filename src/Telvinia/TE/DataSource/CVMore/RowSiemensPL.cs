/*
 * One spreadsheet row: an id, a cell key, the per-culture cell texts and the ignored cells.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class RowSiemensPL
    {
        public RowSiemensPL(List<string> ignClls, string id, XlxKey key, params string[] txts) 
            :this(ignClls, id, key, txts.ToList())
        { }
        /// <summary>
        /// A bare row number becomes an XlxKey with 0 as its first argument.
        /// </summary>
        public RowSiemensPL(List<string> ignClls, string id, int row, List<string> txts) 
            :this(ignClls, id, new XlxKey(0, row), txts)
        { }
        /// <summary>
        /// Both lists are stored as given, not copied, so later changes by the caller show through.
        /// </summary>
        public RowSiemensPL(List<string> ignClls, string id, XlxKey key, List<string> txts)
        {
            this.id = id;
            this.key = key;
            this.CultureClls = txts;
            IgnoredClls = ignClls;
        }

        public List<string> IgnoredClls { get; }
        public List<string> CultureClls { get; }
        public XlxKey key { get; private set; }
        public string id { get; private set; }

    }
}
