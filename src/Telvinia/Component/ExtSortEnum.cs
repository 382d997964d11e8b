/*
 * Steps a sort state through a fixed cycle, from nil to dsc to asc and back to nil.
 */
using System.Collections.Generic;

namespace Telvinia.Component
{
	static public class ExtSortEnum
	{
		static private readonly Dictionary<EnumSort, EnumSort> nexts = new Dictionary<EnumSort, EnumSort> {
			{ EnumSort.nil,EnumSort.dsc},
			{ EnumSort.dsc,EnumSort.asc},
			{ EnumSort.asc,EnumSort.nil},
		};
		/// <summary>
		/// An EnumSort value that is not a key in nexts throws KeyNotFoundException.
		/// </summary>
		static public EnumSort Next(this EnumSort s) {
			return nexts[s];
		}
	}
}
