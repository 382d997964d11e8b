/*
 * Represents a whole document after conversion into the common format. Its properties sit in a
 * DocDic, its columns in a CommonHead, and its data in rows of cells. Two factory methods build
 * it: fromFmtOther records where the document came from and which format it had, while fromFmtTE
 * takes the properties unchanged.
 */
using System.Linq;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public class CommonDoc : DocAbs<CommonRow>
	{
		public List<Cul> Culs 
		{ 
			get 
			{
				// For the two Intouch formats the cultures are read from the cul property of each
				// cell in the first row. First() throws when there are no rows.
				if (Src.Fmt == FmtEnum.intouchxmlalm || Src.Fmt == FmtEnum.intouchxmlwin)
				{
					return Rows.First().Clls.Select(p => CulFac.FromLCID(p.prps[CllPrpEnum.cul], false)).ToList();
                }
				else 
				{
					return Head.Clls.Select(p => p.Cul).ToList();
                }
            } 
		}

		public string this[DocPrpEnum k] { get { return prps[k]; } }

		public DocDic prps { get; set; }
		public CommonHead Head { get; protected set; }


		/// <summary>
		/// The base always gets a new SrcData with format common. The incoming format survives only
		/// through the properties that fromFmtOther adds.
		/// </summary>
		CommonDoc(DocDic prps, SrcData src, List<CommonCol> cols, List<CommonRow> rows) : base(new SrcData(src.All, FmtEnum.common))
		{
			this.prps = prps;
			this.prps = new DocDic(prps);
			Head = new CommonHead(cols);
			Rows = rows;
		}
		public static CommonDoc fromFmtOther(DocDic prps, SrcData src, List<CommonCol> cols, List<CommonRow> rows) 
		{
			// Add writes into the caller's dictionary and throws if files or format is already
			// present.
			prps.Add(DocPrpEnum.files, PFEscProps.I.EncodeList(src.All));
			prps.Add(DocPrpEnum.format, src.Fmt.ToString());

			return new CommonDoc(prps, src, cols, rows);
		}
		public static CommonDoc fromFmtTE(DocDic prps, SrcData src, List<CommonCol> cols, List<CommonRow> rows)
		{
			return new CommonDoc(prps, src, cols, rows);
		}

		public Dictionary<string, int> getCulMappping()
		{
			Dictionary<string, int>dic = new Dictionary<string, int>();
			int i = 0;
			// Maps each culture's IETF tag to its position, for example [de-DE, en-US] gives
			// de-DE→0 and en-US→1. A repeated tag makes Add throw.
			foreach (Cul c in Culs) dic.Add(c.IetfLanguageTag, i++);
            return dic;
		}
	}
}
