/*
 * Bundles a bulk operation's delegate with its menu settings and its dialog and revision text
 * keys.
 */
using System.Drawing;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public sealed class BulkDelegateInit
	{
		public BulkDelegateInit(MenuEntry lics, Image img, IBareDelegate del, string[] texts, int index = -1)
		{
			this.Delegate = del;
			// texts is read in a fixed order: three menu texts, then YNBoxKey, YNHeader,
			// AutoRevisionKeyBefore and AutoRevisionKeyAfter. It needs at least seven entries, or
			// an IndexOutOfRangeException is thrown.
			int i = 0;
			this.MenuParas = new MenuParasEx(lics, img, index,
				texts[i++],
				texts[i++],
				texts[i++]
			);
			this.YNBoxKey = texts[i++];
			this.YNHeader = texts[i++];
			this.AutoRevisionKeyBefore = texts[i++];
			this.AutoRevisionKeyAfter = texts[i++];
		}

		public MenuParasEx MenuParas { get; private set; }
		public IBareDelegate Delegate { get; private set; }
		public string YNBoxKey { get; private set; }
		public string YNHeader { get; private set; }
		public string AutoRevisionKeyBefore { get; private set; }
		public string AutoRevisionKeyAfter { get; private set; }
	}
}
