/*
 * Project information for one HMI: its name and the names of its screens and text lists.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class TIAPrjInf : DocIF
    {
        public TIAPrjInf(string fn, string name, List<string> imgs, List<string> tl_s)
        {
            // The file name becomes the single source entry, tagged as jcatiaprj.
            Src = new SrcData(fn.exToList(), FmtEnum.jcatiaprj);
            Imgs = imgs;
            Tl_s = tl_s;
            hmiName = name;
        }
        public string hmiName { get; }
        public List<string> Imgs { get; }
        public List<string> Tl_s { get; }
        public SrcData Src { get; set; }
    }
}
