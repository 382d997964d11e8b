/*
 * A grid column whose cells are TETextBoxCell. The cell template holds the input limit, multiline
 * and right-to-left settings. The column itself holds whether rows choose their parser by content
 * type, and the length-check data that cells use for the guide line and for the editing control.
 */
using System.Windows.Forms;
using Telvinia.Data.Base;

namespace Telvinia.TE.Forms
{
    public class TETextBoxColumn : DataGridViewColumn
    {
        #region constructors

        /// <summary>
        /// Creates an unnamed column that parses by content type.
        /// </summary>
        public TETextBoxColumn() : this(null) { }

        public TETextBoxColumn(string column)
          : base((DataGridViewCell)new TETextBoxCell(false))
        {
            this.Name = column;
            this.SortMode = DataGridViewColumnSortMode.Automatic;
            this.UseContentType = true;
        }

        public TETextBoxColumn(string column, string header, bool readonly_, bool usecontenttype)
          : base((DataGridViewCell)new TETextBoxCell(readonly_))
        {
            this.Name = column;
            this.HeaderText = header;
            this.SortMode = DataGridViewColumnSortMode.Automatic;
            this.UseContentType = usecontenttype;
        }
        #endregion

        public bool UseContentType
        {
            get; 
            private set;
        }

        /// <summary>
        /// Forwards to the template and to the cells of rows already added, which were cloned from
        /// it; reading always gives false, because TETextBoxCell reports false from its getter.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return CellTemplate.ReadOnly;
            }
            set
            {
                CellTemplate.ReadOnly = value;
                if (DataGridView != null)
                    for (int i = 0; i < DataGridView.Rows.Count; i++)
                        DataGridView.Rows.SharedRow(i).Cells[Index].ReadOnly = value;
            }
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // Rejecting other cell types keeps the casts in MaxInputLength, Multiline and
            // RTLEnabled valid.
            set
            {
                if (!(value is TETextBoxCell))
                {
                    throw new System.InvalidCastException("must be a TETextBoxCell");
                }
                base.CellTemplate = value;
            }
        }

        public int MaxInputLength
        {
            set { ((TETextBoxCell)CellTemplate).MaxInputLength = value; }
            get { return ((TETextBoxCell)CellTemplate).MaxInputLength; }
        }

        public bool Multiline
        {
            set { ((TETextBoxCell)CellTemplate).Multiline = value; }
            get { return ((TETextBoxCell)CellTemplate).Multiline; }
        }

        public bool LengthCheck { get; set; }

        /// <summary>
        /// Keyed by each row's length reference; cells use it only when LengthCheck is true.
        /// </summary>
        public LengthInfoColl LengthInfo { get; set; }

        public bool RTLEnabled { get { return ((TETextBoxCell)this.CellTemplate).RTL; } set { ((TETextBoxCell)this.CellTemplate).RTL = value; } }
    }

}
