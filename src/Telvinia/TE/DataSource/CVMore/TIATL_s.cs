/*
 * Holds the text lists read from JCATIA XML as rows. Each row keeps its sequential ID and its
 * name.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.CVMore
{
    public class TIATL_s : DocAbs<TIATL_>
    {
        public TIATL_s(List<string> Keys, List<TIATL_> list):base(Keys, FmtEnum.jcatiatl)
        {
            Rows = list;
        }
    }
    public class TIATL_
    {
        public TIATL_(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public int ID { get; }
        public string Name { get; }
    }
}
