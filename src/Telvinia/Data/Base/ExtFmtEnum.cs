/*
 * Parses format names into FmtEnum and gives readable display names for formats.
 */
using Telvinia.Component;
using System.Collections.Generic;


namespace Telvinia.Data.Base
{
	public static class ExtFmtEnum  
	{ 
        public static FmtEnum  toEnumFmt(this string s) => s.toEnum<FmtEnum>();

        static readonly Dictionary<FmtEnum, string> FtmTofrd = new Dictionary<FmtEnum, string>() 
        { 
            { FmtEnum.intouchxmlwin, "Intouch, Window File" },
			{ FmtEnum.tia, "Siemsens TIA, regular Export"}
        };
		/// <summary>
		/// Formats without a table entry fall back to their enum name.
		/// </summary>
		public static string  getFrdlName(this FmtEnum fmt) 
        { 
            if (FtmTofrd.ContainsKey(fmt))
                return FtmTofrd[fmt];
            return fmt.ToString(); 
        }

    }
}
