/*
 * Extension methods that append separators and clickable items to a ToolStripMenuItem's drop-down
 * or to a ContextMenuStrip. The shorter overloads supply no image and Magenta as the image
 * transparent colour, and wrap a parameterless Action as an EventHandler, before reaching the
 * overload that builds the item.
 */
using Telvinia.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms {
    public static class ExWFToolStrip {
        public static void AddTSS(this ToolStripMenuItem cms, String n = null) => cms.DropDownItems.Add(new ToolStripSeparator() { Name = n });
        public static void AddTSMI(this ToolStripMenuItem cms, String vis, Action h, String n) => AddTSMI(cms, vis: vis, bm: null, h: h, tc: Color.Magenta, n: n);
        public static void AddTSMI(this ToolStripMenuItem cms, String vis, Bitmap bm, Action h, String n) => AddTSMI(cms, vis: vis, bm: bm, h: h, tc: Color.Magenta, n: n);
        /// <summary>
        /// The wrapper ignores sender and event args, so h cannot tell which item was clicked.
        /// </summary>
        public static void AddTSMI(this ToolStripMenuItem cms, String vis, Bitmap bm, Action h, Color tc, String n) => AddTSMI(cms, vis, bm, (o, e) => h(), tc, n);
        /// <summary>
        /// Here the visible text is first passed through ExLngTxts.ExlngDefTxt; the context-menu
        /// variant below uses vis as given.
        /// </summary>
        public static void AddTSMI(this ToolStripMenuItem cms, String vis, Bitmap bm, EventHandler h, Color tc, String n) => cms.DropDownItems.Add(
            new ToolStripMenuItem(ExLngTxts.ExlngDefTxt(vis), image: bm, onClick: h) {
                ImageTransparentColor = tc,
                Name = n
            });
        public static void AddTSS(this ContextMenuStrip cms, String n = null) => cms.Items.Add(new ToolStripSeparator() { Name = n });
        public static void AddTSMI(this ContextMenuStrip cms, String vis, Action h, String n) => AddTSMI(cms, vis: vis, bm: null, h: h, tc: Color.Magenta, n: n);
        public static void AddTSMI(this ContextMenuStrip cms, String vis, Bitmap bm, Action h, String n) => AddTSMI(cms, vis: vis, bm: bm, h: h, tc: Color.Magenta, n: n);
        public static void AddTSMI(this ContextMenuStrip cms, String vis, Bitmap bm, Action h, Color tc, String n) => AddTSMI(cms, vis, bm, (o, e) => h(), tc, n);
        /// <summary>
        /// n becomes the item's Name, so the item can be looked up again by key in the Items
        /// collection.
        /// </summary>
        public static void AddTSMI(this ContextMenuStrip cms, String vis, Bitmap bm, EventHandler h, Color tc, String n) => cms.Items.Add(
            new ToolStripMenuItem(text: vis, image: bm, onClick: h) {
                ImageTransparentColor = tc,
                Name = n
            });
    }

}
