/*
 * Extends a bulk delegate with texts for revision descriptions before and after, and for a
 * confirmation dialog.
 */
namespace Telvinia.TE.DataSource {
	public interface IBulkOpDelegate : IBulkDelegate {
		string AutoRevisionDescriptionPre {
			get;
		}

		string AutoRevisionDescriptionPost {
			get;
		}

		string ConfirmDialogText {
			get;
		}

		string ConfirmDialogHeader {
			get;
		}
	}
}
