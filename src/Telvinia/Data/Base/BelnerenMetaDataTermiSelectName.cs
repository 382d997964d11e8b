/*
 * Orders MetaDataTermiSelect entries by their Name, handing the comparison to BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace
 Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectName : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectName(bool a = true) : base(a){}

		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=> BelnerenStrLow.A.Compare(x.Name, y.Name);
		/// <summary>
		/// The constructor is private, so D and A are the only instances; they differ only in the
		/// flag given to the base class.
		/// </summary>
		public static readonly BelnerenMetaDataTermiSelectName D = new BelnerenMetaDataTermiSelectName(false);
		public static readonly BelnerenMetaDataTermiSelectName A = new BelnerenMetaDataTermiSelectName();

	}
}
