/*
 * Orders MetaDataTermiSelect entries by their source culture SrcCul, handing the comparison to
 * BelnerenCul.ASCIETF.
 */
using Telvinia.Component;

namespace
 Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectSrcCul : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectSrcCul(bool a = true) : base(a){}

		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=> BelnerenCul.ASCIETF.Compare(x.SrcCul, y.SrcCul);
		/// <summary>
		/// The constructor is private, so D and A are the only instances; they differ only in the
		/// flag given to the base class.
		/// </summary>
		public static readonly BelnerenMetaDataTermiSelectSrcCul D = new BelnerenMetaDataTermiSelectSrcCul(false);
		public static readonly BelnerenMetaDataTermiSelectSrcCul A = new BelnerenMetaDataTermiSelectSrcCul();

	}
}
