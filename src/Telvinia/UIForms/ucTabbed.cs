using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Tab pages named by key, each holding one control; an activator runs when its page is selected.
    /// </summary>
    public class ucTabbed : UserControl
    {
        private readonly TabControl tabs;
        private readonly Dictionary<string, Action> activators = new Dictionary<string, Action>();

        public ucTabbed()
        {
            tabs = new TabControl() { Dock = DockStyle.Fill };
            tabs.SelectedIndexChanged += (o, e) => { if (Active != null && activators.ContainsKey(Active)) activators[Active](); };
            Controls.Add(tabs);
        }

        protected void add(string key, Control c)
        {
            var tp = new TabPage(key) { Name = key };
            c.Location = new Point(c.Margin.Left, c.Margin.Top);
            tp.Controls.Add(c);
            tabs.TabPages.Add(tp);
            // room for the largest page plus the tab headers and borders
            var chrome = new Size(8, 30);
            Size = new Size(Math.Max(Width, c.exWdtMgn() + chrome.Width), Math.Max(Height, c.exHgtMgn() + chrome.Height));
        }

        public TabPage this[string key] => tabs.TabPages[key];

        public void setActivator(string key, Action a) { activators[key] = a; }

        public void Show(string key) { tabs.SelectedTab = this[key]; }

        public string Active => tabs.SelectedTab?.Name;
    }
}
