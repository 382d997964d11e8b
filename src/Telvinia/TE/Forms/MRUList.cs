/*
 * Keeps a most-recently-used list of strings, shows them as items in a menu's drop-down, and
 * stores them as string values under a key in HKEY_CURRENT_USER. The constructor loads the stored
 * entries through Add without saving them back, and later calls to Add with savelist true rewrite
 * the stored values. The list and the drop-down items stay in the same order, newest at index 0,
 * so every removal uses the same index in both. Clicking any item raises MRUItemClicked, with that
 * menu item as sender.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.TE.Forms
{
    public class MRUList
    {
        /// <summary>
        /// Stored value names must start with this prefix to be loaded; SaveList writes each name
        /// as this prefix followed by the list index.
        /// </summary>
        private const string REG_KEYWORD = "Entry";
        private const string REG_SUBKEY = "MRU";

        private readonly List<string> list = new List<string>();

        private readonly Form owner;
        private readonly ToolStripMenuItem mruitem;
        private readonly string path;

        public delegate bool ValidMRUItemDelegate(object item);
        readonly ValidMRUItemDelegate validate;

        public event EventHandler MRUItemClicked;

        /// <summary>
        /// The registry key is path plus the MRU subkey, with a backslash added only when path
        /// lacks one, so "Software\App" becomes "Software\App\MRU". capacity is the largest number
        /// of entries kept.
        /// </summary>
        public MRUList(Form owner, string path, ToolStripMenuItem mruitem, int capacity, ValidMRUItemDelegate validate)
        {
            this.owner = owner;
            this.mruitem = mruitem;
            list.Capacity = capacity;
            if (path.EndsWith("\\"))
            {
                this.path = path + REG_SUBKEY;
            }
            else
            {
                this.path = path + "\\" + REG_SUBKEY;
            }
            this.validate = validate;
            LoadList();
        }

        /// <summary>
        /// Walks the value names in reverse sorted order and inserts each valid entry at the front,
        /// so the lowest-numbered name ends up first: with Entry0=a and Entry1=b, b is added, then
        /// a, giving [a, b]. Empty values and values the validate delegate rejects are skipped, and
        /// reading stops once capacity entries are added. Any exception ends loading quietly,
        /// keeping whatever was added so far.
        /// </summary>
        private void LoadList()
        {
            try
            {
                object item;
                string file;
                RegistryKey key = Registry.CurrentUser.OpenSubKey(this.path);
                if (key == null)
                {
                    return;
                }
                string[] names = key.GetValueNames();
                int added = 0;
                Array.Sort(names, (a, b) => a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b));
                for (int i = names.Length - 1; i >= 0; i--)
                {
                    if (names[i].StartsWith(REG_KEYWORD))
                    {
                        file = (string)key.GetValue(names[i], "");
                        item = file;
                        if (file.Length > 0 && validate.Invoke(item))
                        {
                            Add(file, false);
                            added++;
                        }
                        if (added >= list.Capacity)
                        {
                            break;
                        }
                    }
                }
                key.Close();
                // The menu is disabled only when the key existed but gave no entry; a missing key
                // leaves the menu's state unchanged.
                if (added == 0)
                {
                    mruitem.Enabled = false;
                }
            }
            catch (Exception)
            {
                // Silently fail.
            }
            return;
        }

        private void SaveList()
        {
            try
            {
                string name;
                string value;
                RegistryKey key = Registry.CurrentUser.OpenSubKey(this.path, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(this.path);
                    if (key == null)
                    {
                        return;
                    }
                }
                // Entry0 receives the newest item, which is the order LoadList rebuilds.
                for (int i = 0; i < list.Count; i++)
                {
                    value = list[i];
                    name = string.Format("Entry{0}", i);
                    key.SetValue(name, value, RegistryValueKind.String);
                }
                key.Close();
            }
            catch (Exception)
            {
                // Silently fail.
            }
            return;
        }

        private void OnMRUItemClicked(object sender, EventArgs e)
        {
            MRUItemClicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Moves name to the front of the list and the menu, adding it if it is new; savelist
        /// decides whether the registry is rewritten.
        /// </summary>
        public void Add(string name, bool savelist)
        {
            //remove macthes
            foreach (string i in list)
            {
                // A duplicate is removed from the list and the menu at the same index, then
                // re-added at the front by the recursive call. Returning straight away leaves the
                // foreach before it would enumerate the changed list again.
                if (i == name)
                {
                    int index = list.IndexOf(i);
                    list.Remove(i);
                    mruitem.DropDownItems.RemoveAt(index);
                    Add(i, false);

                    if (savelist)
                    {
                        SaveList();
                    }

                    return;
                }
            }
            mruitem.Enabled = true;
            //keep MRU list within maxcount
            if (list.Count >= list.Capacity)
            {
                int index = list.Count - 1;
                list.Remove(list[index]);
                mruitem.DropDownItems.RemoveAt(index);
            }

            //add to list if name doesn't match
            ToolStripMenuItem mruf = new ToolStripMenuItem(name);


            list.Insert(0, name);
            mruitem.DropDownItems.Insert(0, mruf);
            mruf.Click += new EventHandler(OnMRUItemClicked);

            if (savelist)
            {
                SaveList();
            }

            return;
        }
    }
}
