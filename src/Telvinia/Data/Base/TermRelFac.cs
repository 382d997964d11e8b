using System;

namespace Telvinia.Data.Base
{
    public class TermRelFac
    {
        public RelIF Create(TCIF tc)
        {
            return this.Create(tc, Guid.NewGuid());
        }
        public RelIF Create(TCIF tc, Guid relid)
        {
            return this.Create(tc, relid, "");
        }
        public RelIF Create(TCIF tc, Guid relid, string dsc)
        {
            return new Rel(tc, relid, dsc);
        }
        public RelIF ForEditor(TCIF tc)
        {
            return this.Create(tc);
        }

        public static readonly TermRelFac I = new TermRelFac();

        /// <summary>
        /// The stored com value becomes the relation's description.
        /// </summary>
        public  RelIF FromDB(TCIF tc, Guid id, string com)
        {
            return this.Create(tc, id, com);
        }
    }




}
