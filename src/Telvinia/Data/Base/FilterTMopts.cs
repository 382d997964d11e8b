/*
 * Plain mutable filter options; fields that are not set stay at 0 or false.
 */
namespace Telvinia.Data.Base {
	public class FilterTMopts {
		public double Threshold;
		public bool FilterSpecial;
		public bool caseSens;
	}
}
