/*
 * Describes the header of a common document as an ordered list of columns, some of which carry a
 * culture. Columns are added by culture, and a column can be looked up by culture.
 */
using Telvinia.Component;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
	public class CommonHead
	{
		public override string ToString() => ExString.exFmt(";", Clls.Cast<object>());

        public List<Cul> getCuls() 
		{
			return Clls.Where(p => p.hasCul).Select(p => p.Cul).ToList();
        }

		public List<CommonCol> Clls { get; protected set; }
		public void Add(Cul c) => Clls.Add(new CommonCol(null, c));
		
		public CommonHead() :this(new List<CommonCol>()) {}
		public CommonHead(List<CommonCol> clls) 
		{
			Clls = clls;
		}

		/// <summary>
		/// Returns the first column whose culture equals c. First() throws when no column has that
		/// culture.
		/// </summary>
		public CommonCol this[Cul c] => Clls.Where(p => p.hasCul && p.Cul.Equals(c)).First();
	}
}
