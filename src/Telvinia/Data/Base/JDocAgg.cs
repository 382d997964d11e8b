/*
 * Hands named JSON documents to DocAgg with FmtEnum.json as format.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class JDocAgg : DocAgg<JDoc>
    {
        public JDocAgg(Dictionary<string, JDoc> docs) : base(FmtEnum.json, docs)
        {
        }
    }
}
