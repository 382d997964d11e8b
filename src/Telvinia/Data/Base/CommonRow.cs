/*
 * One data row of a common document: a property dictionary plus an ordered list of cells, with
 * helpers that copy text between cells by position.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
	public class CommonRow 
	{
		public override string ToString()
		{
			return ExString.exJoin(", ", Clls.Cast<object>().ToArray());
		}

		public RowDic prps { get; protected set; }
		public List<CommonCll> Clls { get; protected set; }

		public CommonRow(RowDic prps, List<CommonCll>clls)
		{
			this.prps = prps;
			Clls = clls;
        }

		/// <summary>
		/// Copies the text of cell 1 into cell 0.
		/// </summary>
		public void CopyTgtToSrc() 
		{
			CopyCllContent(1, 0);
		}
		public void CopySrcToTgt()
		{
			CopyCllContent(0, 1);
		}

		/// <summary>
		/// Only the text is copied, not the cell properties. Both indexes must exist, so the copy
		/// helpers need at least two cells.
		/// </summary>
		public void CopyCllContent(int src, int tgt)
		{
			Clls[tgt].txt = Clls[src].txt;
		}

		public bool isFirstEmpty()
		{
			// Throws when the row has no cells.
			return Clls[0].txt.exIsNullOrEmpty();
		}

		public string[] Txts => Clls.Select(p => p.txt).ToArray();
	}
}
