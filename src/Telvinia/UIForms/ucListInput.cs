/*
 * A labelled list box of T items that raises SelectedItemChanged when the selection changes or the
 * item list is replaced. AddRange and the Items setter call updCtls, which selects the first item
 * if none is selected. The lbProced list box gets hproc as its callback; entering the control
 * paints it red and sets ListBoxSelected, and leaving resets the colour.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvinia.UIForms {
    public class ucListInput<T> : UserControl {
        private System.ComponentModel.IContainer components = null;
        protected lbProced listBox1;
        private Label label1;

        /// <summary>
        /// Reads the click point from LParam, low 16 bits as x and high 16 as y: 0x00200010 gives
        /// (16, 32). Returns true only after selecting the list box, when the list is empty or the
        /// point lies outside the last item's rectangle.
        /// </summary>
        private bool hproc(ref Message m) {
            if (listBox1.Focused) return false;
            const int WM_LBUTTONDOWN = 0x0201;
            if (m.Msg == WM_LBUTTONDOWN) {
                var p = m.LParam.ToInt32();
                Point pt = new Point(p & 0xffff, p >> 16);
                if (Items.Count < 1 || !listBox1.GetItemRectangle(Items.Count - 1).Contains(pt)) {
                    listBox1.Select();
                    return true;
                }
            }
            return false;
        }

        public Boolean ListBoxSelected { get => listBox1.ListBoxSelected; set => listBox1.ListBoxSelected = value; }

        public ucListInput() {
            // With -1, updCtls enables the list at any count, since Count is never below 0.
            disableThreshhold = -1;
            // InitializeComponent creates listBox1, so it must run before the callback, updCtls
            // and the event hookup that use it.
            InitializeComponent();
            listBox1.cbProc = hproc;
            updCtls();
            listBox1.SelectedValueChanged += (o, e) => hLBIndexChg();
            Enter += (o, e) => BackColor = Color.Red;
            Enter += (o, e) => ListBoxSelected = true;
            Leave += (o, e) => BackColor = default;
        }
        public ListBoxPaintDel<T> pd { get; set; }
        public T prevItem { get; private set; }
        public void hLBIndexChg() {
            prevItem = SelectedItem;
            onItemChg();
        }
        public int disableThreshhold { get; private set; }
        private void updCtls() {
            listBox1.Enabled = listBox1.Items.Count > disableThreshhold;
            // Setting index 0 here fires SelectedValueChanged, so filling an empty selection also
            // runs hLBIndexChg.
            if ((listBox1.Items.Count > 0) && (listBox1.SelectedIndex < 0))
                listBox1.SelectedIndex = 0;
        }
        public event System.Action TextAdd;
        public event System.Action TextRem;
        public event System.Action SelectedItemChanged;
        protected void onItemChg() => SelectedItemChanged?.Invoke();
        protected void onAdd() => TextAdd?.Invoke();
        protected void onRem() => TextRem?.Invoke();
        public Boolean hasAddText => SelectedItem != null;
        public Boolean hasSelectedItem => SelectedItem != null;

        public void SelectNext() {
            // Moves down unless already on the last item, otherwise up: with 3 items, index 2 goes
            // to 1; with one item or none (index -1), nothing changes.
            if (listBox1.SelectedIndex < Count - 1) {
                listBox1.SelectedIndex++;
                return;
            }
            if (listBox1.SelectedIndex > 0)
                listBox1.SelectedIndex--;
        }
        [Browsable(false)]
        public T SelectedItem { get => (T)listBox1.SelectedItem; set => listBox1.SelectedItem = value; }
        public void SelectFirst() {
            if (listBox1.Items.Count > 0)
                listBox1.SelectedItem = listBox1.Items[0];
        }
        [Browsable(false)]
        public String DisplayMember { get => listBox1.DisplayMember; set => listBox1.DisplayMember = value; }
        public void AddRange(IEnumerable<T> items) {
            listBox1.Items.AddRange(items.Cast<Object>().ToArray());
            updCtls();
        }
        public T this[Int32 i] => (T)listBox1.Items[i];

        public Int32 Count => listBox1.Items.Count;
        [Browsable(false)]
        public List<T> Items {
            // Builds a new list on each call; changing it does not change the list box.
            get => listBox1.Items.Cast<T>().ToList();
            set {
                // Skips the clear and the change event when both the old and new lists are empty.
                if (listBox1.Items.Count == 0 && value.Count == 0) return;
                listBox1.Items.Clear();
                AddRange(value);
                onItemChg();
            }
        }
        public String LTxt { get => label1.Text; set { label1.Text = value; updCtls(); } }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.listBox1 = new lbProced();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.cbProc = null;
            this.listBox1.Font = new Font("Microsoft Sans Serif", 9F);
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 15;
            this.listBox1.ListBoxSelected = false;
            this.listBox1.Location = new Point(3, 32);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(154, 169);
            this.listBox1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new Point(3, 3);
            this.label1.Margin = new Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(114, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ucListInput
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox1);
            this.Margin = new Padding(0);
            this.Name = "ucListInput";
            this.Size = new Size(160, 204);
            this.ResumeLayout(false);
        }
    }

    public class ucListInputSearchString : ucListInputSearch<string> {
        public ucListInputSearchString(string s) : base(s, BelnerenStr.A) { }
    }
}
