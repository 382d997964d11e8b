/*
 * Lets the user pick one stored translation set from a grid. The list comes from the function
 * given to the constructor, which receives a progress sink and is run by refresh through a
 * background-working dialog. The default constructor supplies a function that returns an empty
 * list. Filter changes are pushed into the grid, and the chosen row is exposed as Item.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.UIForms;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    public partial class frmSelectTrn : frmSelectDB
    {
        public frmSelectTrn() :
            this(_p => new List<MetaDataTrnSelect>()) { }

        public frmSelectTrn(Func<PrgSinkIF, List<MetaDataTrnSelect>> f)
            : base(false)
        {
            this.f = f;
            InitializeComponent();
            refresh();
            evFilterChg += () => dgv.FilterSet(Filter);

        }

        /// <summary>
        /// The grid is created only here, and refresh, FilterCols, Item and the key handling all
        /// dereference it.
        /// </summary>
        protected override Control createFiller()  => dgv = new DGVSimpleTrnMetaData(null);

        private Func<PrgSinkIF, List<MetaDataTrnSelect>> f { get; }
        private DGVSimpleTrnMetaData dgv { get; set; }
        public override List<string> FilterCols => dgv.FilCols;

        protected override void refresh() =>
            dgv.SetData(ExBackgroundWorkingWF.RunDiaWOKey(f, true));

        public override bool hasItem => Item != null;

        public MetaDataBaseSelect Item => dgv.SelItem;

        public override void Localize2()
        {
            base.Localize2();
            dgv.Localize2();
        }

        protected override bool hUpDnKeys(Keys k)
            => dgv.hKeyCode(k);
    }
}
