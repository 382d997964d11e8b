using System.Drawing;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// What a menu item or tool button of a bulk operation or filter shows and needs: licence, icon, position,
	/// text key, item name and the key of its progress text.
	/// </summary>
	public sealed class MenuParasEx
	{
		public MenuParasEx(MenuEntry licenseDep, Image icon, int insertionIndex, string menuTextKey, string menuItemName, string description)
		{
			LicenseDep = licenseDep;
			Icon = icon;
			InsertionIndex = insertionIndex;
			MenuTextKey = menuTextKey;
			MenuItemName = menuItemName;
			Description = description;
		}

		public MenuEntry LicenseDep { get; }
		public Image Icon { get; }
		public int InsertionIndex { get; }
		public string MenuTextKey { get; }
		public string MenuItemName { get; }
		/// <summary>text key of the progress dialog</summary>
		public string Description { get; }
	}
}
