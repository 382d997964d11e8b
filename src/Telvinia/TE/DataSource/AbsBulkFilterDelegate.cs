using System.Data;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.UIForms;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Base of the filters of the translation grid. A filter may ask for its options in a dialog (T), then
	/// it builds its row filter and adds it to the grid's cache in a progress dialog.
	/// </summary>
	public abstract class AbsBulkFilterDelegate<T> : IBulkFilterDelegate where T : Form
	{
		protected AbsBulkFilterDelegate(FilterBits bit, string iniKey)
		{
			this.bit = bit;
			MenuParas = BulkDelegateInitFact.CreateIniObject(iniKey).MenuParas;
		}

		protected AbsBulkFilterDelegate(string iniKey)
			: this(FilterBits.None, iniKey)
		{
		}

		public FilterBits bit { get; }

		public MenuParasEx MenuParas { get; }

		public IBulkDelegateCallbackSource WinTrans { get; set; }

		public FilterAbs<DataRow> Delegate { get; protected set; }

		/// <summary>the callbacks of the translation window, taken once per run</summary>
		protected BulkDelegateCallBacksBase para { get; private set; }

		public virtual T Dialog { get; set; }

		/// <summary>creates the dialog; none by default</summary>
		public virtual void PrepareDialog()
		{
		}

		/// <summary>sets Delegate from the dialog's choices</summary>
		protected abstract void PrepareFilter();

		/// <returns>true if the user cancelled</returns>
		public bool Start()
		{
			para = WinTrans.Callback;
			PrepareDialog();
			// read once: a filter may build a new dialog on every get
			T dia = Dialog;
			if (dia != null && dia.ShowDialog() != DialogResult.OK)
				return true;
			PrepareFilter();
			var pgw = new PGWDialogwKey(new AsyncFilter(Delegate, () => para.Cache), MenuParas.Description);
			pgw.DoWorkerAndWait(true);
			return pgw.Cancelled;
		}
	}
}
