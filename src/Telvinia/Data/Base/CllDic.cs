/*
 * Holds a cell's properties as strings kept in key order, and adds helpers that read one property
 * back as an int. The int helpers use int.Parse, so a missing key or a non-numeric value throws.
 */
using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
	public static class exRCllDic
	{
		public static int getInt(this CllDic dic, CllPrpEnum e) => int.Parse(dic[e]);
		public static int getInt(this CommonCll row, CllPrpEnum e) => int.Parse(row.prps[e]);
	}

	public class CllDic : SortedDictionary<CllPrpEnum, string>
	{
		public CllDic(bool exists) : this()
		{
			// The flag is stored as text, so getInt cannot read this entry.
			Add(CllPrpEnum.exists, exists.ToString());
		}
		public CllDic(Cul c) : this()
		{
			Add(CllPrpEnum.cul, c.IetfLanguageTag);
		}
		public CllDic(){}

		/// <summary>
		/// Add rejects a key that appears twice in the sequence.
		/// </summary>
		public CllDic(IEnumerable<(CllPrpEnum, string)> kvps) 
		{
			kvps.exForEach(p => Add(p.Item1, p.Item2));
		}

		public CllDic(IDictionary<CllPrpEnum, string> dic):base(dic)	{ }
	}
}
