/*
 * Contracts for bulk operations: a callback source exposes a callback object, and a bulk delegate
 * holds such a source, exposes menu parameters and is launched through Start, which returns a
 * boolean result.
 */
namespace Telvinia.TE.DataSource {
	using System.Windows;
	using System.Windows.Forms;
	using Telvinia.Data;
	using Telvinia.Data.Base;
	using Telvinia.Data.RalroRix;
	using Telvinia.Resources;
	using Telvinia.TE.Forms;
	using Telvinia.TE.Ops;
	using Telvinia.UIForms;
	using Telvinia.UIForms.TE;

	public interface IBulkDelegateCallbackSource {
		BulkDelegateCallBacksBase Callback { get; }
	}

	public interface IBulkDelegate {
		IBulkDelegateCallbackSource WinTrans {
			get; set;
		}

		MenuParasEx MenuParas { get; }

		bool Start();
	}
}
