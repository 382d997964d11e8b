/*
 * Two dialogs let the user pick one metadata record: frmSelectTermi lists terminologies and
 * frmSelectTM lists translation memories, both built on frmSelectDB. Each dialog takes a loader
 * function that receives a progress sink and returns the record list. refresh runs that loader
 * through ExBackgroundWorkingWF and passes the result to a grid. refresh and the filter handler
 * both use dgv, which is assigned only in createFiller, so createFiller must run before refresh.
 * The grid's selected row is the dialog's result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telvinia.Resources;
using Telvinia.UIForms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data;

namespace Telvinia.TE.DataSource {
    /// <summary>
    /// Dialog zur Auswahl einer Terminologie aus einer Liste von Metadatensätzen
    /// </summary>
    public class frmSelectTermi : frmSelectDB {
        private IContainer components;

        /// <summary>
        /// The default loader returns an empty list, so this dialog opens with no rows.
        /// </summary>
        public frmSelectTermi() : this((PrgSinkIF p) => new List<MetaDataTermiSelect>()) { }

        /// <summary>
        /// f is assigned before refresh, because refresh calls the loader.
        /// </summary>
        public frmSelectTermi(Func<PrgSinkIF,List<MetaDataTermiSelect>> f) : base(true) {
            this.f=f;
            InitializeComponent();
            this.refresh();
            // The handler is attached after the first load. From then on, each filter change
            // pushes the base's Filter string into the grid.
            this.evFilterChg += () => this.dgv.FilterSet(this.Filter);
        }

        Func<PrgSinkIF,List<MetaDataTermiSelect>> f { get; }
        DGVSimpleTermiMetaData dgv { get; set; }

        public override List<string> FilterCols=> this.dgv.FilCols;

        /// <summary>
        /// Every call runs the loader again and replaces the grid's whole data set.
        /// </summary>
        protected override void refresh() { this.dgv.SetData(ExBackgroundWorkingWF.RunDiaWOKey(f, true)); }

        /// <summary>
        /// The grid starts without data and is filled by refresh.
        /// </summary>
        protected override Control createFiller() => this.dgv = new DGVSimpleTermiMetaData((List<MetaDataTermiSelect>)null);

        /// <summary>
        /// The grid's current selection decides hasItem, so OK-style handling sees false while no
        /// row is selected.
        /// </summary>
        public override bool hasItem => this.Item != null;
        public MetaDataTermiSelect Item => this.dgv.SelItem;

        /// <summary>
        /// Aktualisieren der Texte welche von LngTxts kommen
        /// </summary>
        public override void Localize2() {
            base.Localize2();
            dgv.Localize2();
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(786, 450);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Dialog zur Auswahl eines Translation Memory aus einer Liste von Metadatensätzen
    /// </summary>
    public class frmSelectTM : frmSelectDB {
        private IContainer components;

        /// <summary>
        /// The default loader returns an empty list, so this dialog also opens empty.
        /// </summary>
        public frmSelectTM() : this((PrgSinkIF p) => new List<MetaDataBaseSelect>()) { }

        public frmSelectTM(Func<PrgSinkIF,List<MetaDataBaseSelect>> f) : base(true) {
            this.f=f;
            InitializeComponent();
            this.refresh();
            this.evFilterChg += () => this.dgv.FilterSet(this.Filter);
        }

        Func<PrgSinkIF,List<MetaDataBaseSelect>> f { get; }
        DGVSimpleTMMetaData dgv { get; set; }

        public override List<string> FilterCols => this.dgv.FilCols;

        /// <summary>
        /// Every call runs the loader again and replaces the grid's rows.
        /// </summary>
        protected override void refresh() { this.dgv.SetData(ExBackgroundWorkingWF.RunDiaWOKey(f, true)); }

        protected override Control createFiller() => this.dgv = new DGVSimpleTMMetaData((List<MetaDataBaseSelect>)null);

        public override bool hasItem => this.Item != null;
        public MetaDataBaseSelect Item => this.dgv.SelItem;

        /// <summary>
        /// Aktualisieren der Texte welche von LngTxts kommen
        /// </summary>
        public override void Localize2() {
            base.Localize2();
            dgv.Localize2();
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
        }
    }
}
