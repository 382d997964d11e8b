using System.Windows.Forms;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// A filter of the translation grid that needs no dialog.
	/// </summary>
	public abstract class AbsBulkFilterDelegateNoForm : AbsBulkFilterDelegate<Form>
	{
		protected AbsBulkFilterDelegateNoForm(FilterBits bit, string iniKey)
			: base(bit, iniKey)
		{
		}

		protected AbsBulkFilterDelegateNoForm(string iniKey)
			: base(iniKey)
		{
		}
	}
}
