/*
 * Builds the menu or toolbar items for a group of bulk operations and maps each item's name back
 * to its operation. The constructor walks Operations once and appends one MenuItemEntry per entry,
 * so MenuEntrys and Operations stay index-aligned. A null operation becomes a separator; any other
 * becomes a menu item or toolbar button, depending on createToolStrip. All created items share one
 * click handler. RegisterPlugins relies on that index alignment, and subclasses implement update
 * to refresh state.
 */
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.UIForms.TE;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource {
    public abstract class AbsBulkOpGroup {
        /// <summary>
        /// Passes -1 as the menu index, which CreateMenuItemEntry then reports for the group's own
        /// entry.
        /// </summary>
        public AbsBulkOpGroup(EventHandler eh, string name, bool createToolStrip, bool addToDropdown, params IBulkDelegate[] paras) : this(-1, eh, name, createToolStrip, addToDropdown, paras) { }


        public AbsBulkOpGroup(int menuIndex, EventHandler eh, string name, bool createToolStrip, bool addToDropdown, params IBulkDelegate[] paras) {
            this.menuIndex = menuIndex;
            BulkOpClickHandler = eh;
            isToolStrip = createToolStrip;
            editItemName = name;

            Operations = paras.ToList();
            MenuEntrys = new List<MenuItemEntry>();

            if (!isToolStrip) {
                MenuItem = new ToolStripMenuItem {
                    Name = editItemName,
                    Text = ExLngTxts.ExlngDefTxt("frmMain." + editItemName),
                };
                foreach (var pi in Operations) {
                    if (pi == null) {
                        MenuEntrys.Add(new MenuItemEntry(-1, new ToolStripSeparator(), MenuEntry.All));
                    }
                    else {
                        // Each real entry carries its own insertion index and license dependency
                        // from MenuParas, while separators get -1 and MenuEntry.All.
                        MenuEntrys.Add(new MenuItemEntry(pi.MenuParas.InsertionIndex, createSingleMenuItem(pi), pi.MenuParas.LicenseDep));
                    }
                    // When addToDropdown is false, the entries exist only in MenuEntrys and
                    // MenuItem has no child items.
                    if (addToDropdown) {
                        MenuItem.DropDownItems.Add(MenuEntrys.Last().menuitem);
                    }
                }
            }
            else {
                ToolStrip = new ToolStrip {
                    Name = editItemName,
                    Text = ExLngTxts.ExlngDefTxt("frmMain." + editItemName),
                };
                foreach (var pi in Operations) {
                    if (pi == null) {
                        MenuEntrys.Add(new MenuItemEntry(-1, new ToolStripSeparator(), MenuEntry.All));
                    }
                    else {
                        MenuEntrys.Add(new MenuItemEntry(pi.MenuParas.InsertionIndex, createSingleToolStripButton(pi), pi.MenuParas.LicenseDep));
                    }
                    // In toolbar mode every entry, separators included, is always attached to the
                    // strip.
                    ToolStrip.Items.Add(MenuEntrys.Last().menuitem);
                }
            }
        }

        public MenuItemEntry CreateMenuItemEntry() {
            // In toolbar mode MenuItem is never assigned, so this entry wraps null.
            return new MenuItemEntry(this.menuIndex, MenuItem, MenuEntry.All);
        }

        public ToolStripMenuItem MenuItem { get; protected set; }
        public ToolStrip ToolStrip { get; protected set; }
        public List<MenuItemEntry> MenuEntrys { get; protected set; }
        protected int menuIndex;
        public abstract void update(DSSignature dss, Window w);
        protected EventHandler BulkOpClickHandler;

        protected ToolStripButton createSingleToolStripButton(IBulkDelegate pi) {
            // The button shows only its 28x28 icon unscaled, with magenta treated as transparent;
            // its Text is the raw item name, not localized.
            var res = new ToolStripButton {
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = pi.MenuParas.Icon,
                ImageScaling = ToolStripItemImageScaling.None,
                ImageTransparentColor = Color.Magenta,
                Name = pi.MenuParas.MenuItemName,
                Size = new Size(28, 28),
                Text = pi.MenuParas.MenuItemName,
            };
            res.Click += BulkOpClickHandler;
            return res;
        }
        protected ToolStripMenuItem createSingleMenuItem(IBulkDelegate pi) {
            var res = new ToolStripMenuItem {
                Image = pi.MenuParas.Icon,
                ImageScaling = ToolStripItemImageScaling.None,
                Name = pi.MenuParas.MenuItemName,
                Text = ExLngTxts.ExlngDefTxt(pi.MenuParas.MenuTextKey),

            };
            res.Click += BulkOpClickHandler;
            return res;
        }

        public bool isToolStrip { get; protected set; }

        public string editItemName { get; protected set; }
        public List<IBulkDelegate> Operations { get; protected set; }

        public virtual void RegisterPlugins(Dictionary<string, IBulkDelegate> blockDict) {
            int index = 0;
            foreach (var menuEntry in MenuEntrys) {
                // Separators are created without a Name and are skipped, but index still advances
                // so Operations[index] matches the entry. Dictionary.Add throws if two groups
                // register the same item name.
                if (!string.IsNullOrEmpty(menuEntry.menuitem.Name)) {
                    blockDict.Add(menuEntry.menuitem.Name, Operations[index]);
                }

                index++;
            }
        }
    }
}
