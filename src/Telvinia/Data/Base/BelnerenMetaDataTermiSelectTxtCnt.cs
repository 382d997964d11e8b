/*
 * Orders MetaDataTermiSelect entries by their TxtCnt value, comparing the two counts directly.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectTxtCnt : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectTxtCnt(bool a = true) : base(a){}

		/// <summary>
		/// The sign of the difference gives the order; for example, counts 3 and 5 yield -2, so x
		/// sorts before y.
		/// </summary>
		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=>x.TxtCnt-y.TxtCnt;
		public static readonly BelnerenMetaDataTermiSelectTxtCnt D = new BelnerenMetaDataTermiSelectTxtCnt(false);
		public static readonly BelnerenMetaDataTermiSelectTxtCnt A = new BelnerenMetaDataTermiSelectTxtCnt();

	}
}
