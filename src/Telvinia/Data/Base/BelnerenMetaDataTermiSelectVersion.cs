/*
 * Orders MetaDataTermiSelect entries by Version, handing the comparison to BelnerenInt.A.
 */
using Telvinia.Component;

namespace
 Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectVersion : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectVersion(bool a = true) : base(a){}

		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=> BelnerenInt.A.Compare(x.Version, y.Version);
		/// <summary>
		/// The constructor is private, so D and A are the only instances; they differ only in the
		/// flag given to the base class.
		/// </summary>
		public static readonly BelnerenMetaDataTermiSelectVersion D = new BelnerenMetaDataTermiSelectVersion(false);
		public static readonly BelnerenMetaDataTermiSelectVersion A = new BelnerenMetaDataTermiSelectVersion();

	}
}
