/*
 * Orders MetaDataTermiSelect entries by the Crd value of their CreChgUsrDate, handing the
 * comparison to BelnerenTime.A.
 */
using Telvinia.Component;

namespace
 Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectCrd : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectCrd(bool a = true) : base(a){}

		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=> BelnerenTime.A.Compare(x.CreChgUsrDate.Crd, y.CreChgUsrDate.Crd);
		/// <summary>
		/// The constructor is private, so D and A are the only instances; they differ only in the
		/// flag given to the base class.
		/// </summary>
		public static readonly BelnerenMetaDataTermiSelectCrd D = new BelnerenMetaDataTermiSelectCrd(false);
		public static readonly BelnerenMetaDataTermiSelectCrd A = new BelnerenMetaDataTermiSelectCrd();

	}
}
