/*
 * Holds the screens read from JCATIA XML as rows. Each row keeps its sequential ID and its name.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.CVMore
{
    public class TIAImgs : DocAbs<TIAImg>
    {
        public TIAImgs(List<string> Keys, List<TIAImg> list) : base(Keys, FmtEnum.jcatiaimg)
        {
            Rows = list;
        }
    }
    public class TIAImg
    {
        public TIAImg(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public int ID { get; }
        public string Name { get; }
    }
}
