/*
 * Document property dictionary, kept in key order, that stamps a format version into comver when
 * it is created empty.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
	public class DocDic : SortedDictionary<DocPrpEnum, string>
	{
        private const int currentVer = 1;

        /// <summary>
        /// A new empty dictionary always carries comver = 1. The copying constructor adds nothing
        /// and keeps whatever comver the source has.
        /// </summary>
        public DocDic():this(currentVer) { }
        public DocDic(int version) : base()
        {
            this[DocPrpEnum.comver] = version.ToString();
        }
        public DocDic(IDictionary<DocPrpEnum, string> dic) : base(dic) { }
	}
}
