/*
 * Orders MetaDataTermiSelect entries by the Chd value of their CreChgUsrDate, handing the
 * comparison to BelnerenTime.A.
 */
using Telvinia.Component;

namespace
 Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectChd : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectChd(bool a = true) : base(a){}

		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=> BelnerenTime.A.Compare(x.CreChgUsrDate.Chd, y.CreChgUsrDate.Chd);
		/// <summary>
		/// The constructor is private, so D and A are the only instances; they differ only in the
		/// flag given to the base class.
		/// </summary>
		public static readonly BelnerenMetaDataTermiSelectChd D = new BelnerenMetaDataTermiSelectChd(false);
		public static readonly BelnerenMetaDataTermiSelectChd A = new BelnerenMetaDataTermiSelectChd();

	}
}
