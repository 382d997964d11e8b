/*
 * Orders MetaDataTermiSelect entries by the Chu value of their CreChgUsrDate, handing the
 * comparison to BelnerenStrLow.A.
 */
using Telvinia.Component;

namespace
 Telvinia.Data.Base
{
    public class BelnerenMetaDataTermiSelectChu : BelnerenAbsInvertibleCls<MetaDataTermiSelect>
	{
		BelnerenMetaDataTermiSelectChu(bool a = true) : base(a){}

		public override int belneren(MetaDataTermiSelect x, MetaDataTermiSelect y)
			=> BelnerenStrLow.A.Compare(x.CreChgUsrDate.Chu, y.CreChgUsrDate.Chu);
		/// <summary>
		/// The constructor is private, so D and A are the only instances; they differ only in the
		/// flag given to the base class.
		/// </summary>
		public static readonly BelnerenMetaDataTermiSelectChu D = new BelnerenMetaDataTermiSelectChu(false);
		public static readonly BelnerenMetaDataTermiSelectChu A = new BelnerenMetaDataTermiSelectChu();

	}
}
