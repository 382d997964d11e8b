/*
 * Shows per-language spell-check settings in a virtual-mode grid: init binds the grid to a
 * TblSpellCheck, a dictionary manager and a culture list, and must run before the grid is shown or
 * Dictionaries is used. Cell reads and edits go straight to the table's rows through the
 * CellValueNeeded and CellValuePushed handlers. Column index 0 (Language) and 1 (Dictionary) line
 * up with the row indexer's 0 (CulName) and 1 (DicName). Dictionaries turns the table into a
 * culture-to-dictionary map and applies such a map back onto the rows.
 */
using Telvinia.Data.Base;
using Telvinia.Resources;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
    public class DGVSimpleSpellCheck : DataGridView
    {
        public DGVSimpleSpellCheck()
        {
        }
        private SpellDicManager sd { get; set; }
        private List<Cul> Culs { get; set; }
        private TblSpellCheck tblspellcheck { get; set; }
        public void init(TblSpellCheck tblspellcheck1, SpellDicManager sd1, List<Cul> culs1)
        {
            tblspellcheck = tblspellcheck1;
            sd = sd1;
            Culs = culs1;
            DataError +=
                new DataGridViewDataErrorEventHandler(Statics.HandleDataError);
            AutoGenerateColumns = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Columns.Add("Language", ExLngTxts.ExlngDefTxt("frmProperties.HeaderLanguage"));
            Columns["Language"].DataPropertyName = "Language";
            // In virtual mode the grid keeps no cell values of its own; each read and edit goes
            // through the two handlers below, so the table is the only store.
            VirtualMode = true;
            this.CellValueNeeded +=
                new DataGridViewCellValueEventHandler(hSpellCheckNeed);
            this.CellValuePushed +=
                new DataGridViewCellValueEventHandler(hSpellCheckPush);

            var dic = new DataGridViewComboBoxColumn
            {
                DataPropertyName = "Dictionary",
                Name = "Dictionary",
                HeaderText = ExLngTxts.ExlngDefTxt("frmProperties.HeaderDictionary")
            };
            // The combo column only gets its list of choices when the manager has dictionaries;
            // its stored value is a DictName, and DisplayName is what the user sees.
            if (sd?.Dictionaries != null)
            {
                dic.DataSource = sd.Dictionaries;
                dic.DisplayMember = "DisplayName";
                dic.ValueMember = "DictName";
            }
            Columns.Add(dic);

            Columns["Language"].ReadOnly = true;
            Columns["Language"].SortMode = DataGridViewColumnSortMode.Programmatic;
            Columns["Dictionary"].SortMode = DataGridViewColumnSortMode.Programmatic;
            // The grid's rows come from RowCount and not from data binding, so this count must
            // match the table.
            RowCount = tblspellcheck.RowCnt;
        }

        private void hSpellCheckPush(object o, DataGridViewCellValueEventArgs e)
        {
            // An edited cell writes straight into the row by column index, so the Dictionary
            // column sets DicName to the chosen DictName.
            tblspellcheck[e.RowIndex][e.ColumnIndex] = e.Value;
        }

        private void hSpellCheckNeed(object o, DataGridViewCellValueEventArgs e)
        {
            e.Value = tblspellcheck[e.RowIndex][e.ColumnIndex];
        }

        /// <summary>
        /// Only rows whose CulName matches a culture's DisplayName take part; the first culture
        /// found is used.
        /// </summary>
        public Dictionary<Cul, string> Dictionaries
        {
            get
            {
                var dicts = new Dictionary<Cul, string>();
                for (int i = 0; i < tblspellcheck.RowCnt; i++)
                {
                    var row = tblspellcheck[i];
                    var cul = Culs.Find(p => p.DisplayName == row.CulName);
                    if (cul != null)
                    {
                        // A row with no dictionary maps its culture to an empty string, while a
                        // DicName that the manager does not know drops the row. For example, row
                        // ("English", null) with a culture named "English" yields English → "".
                        if (row.DicName != null)
                        {
                            var dic = sd.Dictionaries.Find(d => d.DictName == row.DicName);
                            if (dic != null)
                            {
                                // Add throws if two rows resolve to the same Cul.
                                dicts.Add(cul, dic.DictName);
                            }
                        }
                        else
                        {
                            dicts.Add(cul, "");
                        }
                    }
                }
                return dicts;
            }

            internal set
            {
                for (int i = 0; i < tblspellcheck.RowCnt; i++)
                {
                    var row = tblspellcheck[i];
                    // Each row takes the first pair whose culture name matches and whose
                    // dictionary the manager knows; rows with no such pair keep their current
                    // DicName.
                    foreach (var kv in value)
                    {
                        if (kv.Key.DisplayName == row.CulName)
                        {
                            var dic = sd.Dictionaries.Find(d => d.DictName == kv.Value);
                            if (dic != null)
                            {
                                tblspellcheck[i].DicName = dic.DictName;
                                break;
                            }
                        }
                    }
                }
                // The row count is set again after the rows change.
                RowCount = tblspellcheck.RowCnt;
            }
        }
    }
}
