/*
 * Orders MetaDataTermiSelect entries by the Cru value of their CreChgUsrDate, handing the
 * comparison to BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace
 Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectCru : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectCru(bool a = true) : base(a){}

		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=> BelnerenStrLow.A.Compare(x.CreChgUsrDate.Cru, y.CreChgUsrDate.Cru);
		/// <summary>
		/// The constructor is private, so D and A are the only instances; they differ only in the
		/// flag given to the base class.
		/// </summary>
		public static readonly BelnerenMetaDataTermiSelectCru D = new BelnerenMetaDataTermiSelectCru(false);
		public static readonly BelnerenMetaDataTermiSelectCru A = new BelnerenMetaDataTermiSelectCru();

	}
}
