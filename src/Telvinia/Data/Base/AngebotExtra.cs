/*
 * Holds tabular offer data. AngebotExtraGroup keeps an array of string lists, and AngebotGroupCols
 * turns a list of column names into fixed column offsets. AngebotExtraGroups pairs row names and
 * those columns with a list of value lists, which can be read one inner list at a time or across
 * all of them.
 */
using System.Linq;
using System.Collections.Generic;
using Telvinia.Component;
using exstr = Telvinia.Component.ExString;

namespace Telvinia.Data.Base
{
	public class AngebotExtraGroup
	{
		public int FileCategoryCount => Categories.Length;
		public List<string> this[int i] => Categories[i];
		public List<string>[] Categories { get; }
		/// <summary>
		/// Each string is turned into a list by exToList, and the list-array constructor then
		/// stores the result.
		/// </summary>
		public AngebotExtraGroup(params string[] ss) : this(ss.Select(p => p.exToList()).ToArray()) {}
		public AngebotExtraGroup(params List<string>[] ss)
		{
			Categories = ss;
		}
	}
	
	public class AngebotGroupCols
	{
		public int colColHead { get; } = 2;
		public AngebotGroupCols(List<string> colNames)
		{
			ColNames = colNames;
		}
		public List<string> ColNames { get; }
		public int ColCount => ColNames.Count();
		/// <summary>
		/// Offsets start at colColHead 2. With three column names, colBlockLft is 4, colSumHor is 7
		/// and wDataColhead is 5.
		/// </summary>
		public int colBlockLft => colColHead + 2;
		public int colSumHor => colBlockLft + ColCount;
		public int wDataColhead => ColCount + 2;
	}

	public class AngebotExtraGroups : AngebotTextGroupsIF1
	{
		public static List<string> zzzz;
		public int RowCount => RowNames.Count();
		public List<string> RowNames { get; }

		public string getRowName(int i) => RowNames[i];

		/// <summary>
		/// Takes element i of every inner list of Data, so every inner list needs more than i
		/// entries.
		/// </summary>
		public List<object> getLine(int i) => Data.Select(p => p[i]).ToList();
		public static List<string> Optima = new List<string>{ "Bildschirme", "Bildschirme verwendet", "Maschinen" };
		public static List<string> TIA = new List<string>{ "Bildschirme", "Bildschirme verwendet", "Bildbausteine verwendet" };

		public AngebotGroupCols Cols{ get; }
		public AngebotExtraGroups(List<string> rowNames, AngebotGroupCols Cols, List<List<object>> d)
		{
			this.Cols = Cols;
			this.Data = d;
			RowNames = rowNames;
		}
		public List<object> getRow(int i) => Data[i];
		public List<List<object>> Data { get; }
	}

}
