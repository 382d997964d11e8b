/*
 * Every group is built once in the constructor and then driven by three calls: plugin
 * registration, localisation of the menu texts, and update whenever the data source or active
 * window changes. The five operation groups are built from menu keys by BulkDelegateInitFact and
 * report to opHandler. The three filter groups and the quick-filter menu report to filterHandler.
 * Filter plugins reach only the three filter groups and block-operation plugins only the five
 * operation groups, so the quick-filter menu takes neither kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Resources;
using Telvinia.TE.DataSource;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// The bulk operations and filters of the translation window as menu groups and the quick-filter toolstrip:
    /// edit texts, edit states, set/clear flags, formats (operations on the shown rows) and the text filters, the view
    /// filters, the quick filters (filters).
    /// </summary>
    public class TranslationWindowBulkDelegateGroup
    {
        /// <summary>A menu group of operations or filters, enabled for the translation window when it may write.</summary>
        private class MenuGroup : AbsBulkOpGroup
        {
            /// <summary>
            /// The rights test on the data source, which update combines with the existence and
            /// window checks.
            /// </summary>
            readonly Func<DSSignature, bool> enabled;

            public MenuGroup(EventHandler eh, string name, bool addToDropdown, Func<DSSignature, bool> enabled, IBulkDelegate[] ops)
                : base(eh, name, false, addToDropdown, ops)
            {
                this.enabled = enabled;
            }

            public override void update(DSSignature dss, Window w)
            {
                // A missing data source or any window other than WindowTranslation disables the
                // group whatever the predicate says. Because of short-circuiting, the predicate
                // only reads the signature's rights after both checks pass.
                bool en = dss.Exists && w is WindowTranslation && enabled(dss);
                foreach (var entry in MenuEntrys)
                    entry.menuitem.Enabled = en;
                // The group's own parent item may be null, so it is guarded, while its entries are
                // switched in every case.
                if (MenuItem != null)
                    MenuItem.Enabled = en;
            }
        }

        public AbsBulkOpGroup opGroupEditText { get; }
        public AbsBulkOpGroup opEditState { get; }
        public AbsBulkOpGroup opSetFlags { get; }
        public AbsBulkOpGroup opClearFlags { get; }
        public AbsBulkOpGroup opFormats { get; }
        public AbsBulkOpGroup opQS { get; }
        public FilterTextGroup opFilterText { get; }
        public FilterViewGroup opView { get; }
        public ToolStripFilterGroup tsfg { get; }

        /// <summary>
        /// The five operation groups, which are the targets of block-operation plugins.
        /// </summary>
        private IEnumerable<AbsBulkOpGroup> opGroups => new[] { opGroupEditText, opEditState, opSetFlags, opClearFlags, opFormats };
        /// <summary>
        /// All nine groups, used for localisation and update.
        /// </summary>
        private IEnumerable<AbsBulkOpGroup> allGroups => opGroups.Concat(new AbsBulkOpGroup[] { opQS, opFilterText, opView, tsfg });

        public TranslationWindowBulkDelegateGroup(EventHandler filterHandler, EventHandler opHandler)
        {
            // Each key names a menu item, and the factory turns the keys into the group's
            // operations in the order given.
            opGroupEditText = OpGroup(opHandler, "mnuEditTexts", true, dss => dss.CanTransWrite,
                "mnuEditTextCopySource1Target", "mnuEditTextClearTarget", "mnuEditTextRemoveLeadingSpaces",
                "mnuEditTextRemoveTrailingSpaces", "mnuEditTextDummyTranslate", "mnuEditTextAutoTranslate",
                "mnuEditTextUncompressTexts", "mnuEditTextUnsetUncompressed");
            // The state and flag groups test the task right to write text states rather than
            // CanTransWrite.
            opEditState = OpGroup(opHandler, "mnuEditState", true, dss => dss.Taskrigths.CanWriteTextState,
                "mnuEditStateNotEdited", "mnuEditStateEdited", "mnuEditStateQuestion",
                "mnuEditStateNeedsCorrection", "mnuEditStateTranslated", "mnuEditStateApproved");
            opSetFlags = OpGroup(opHandler, "mnuCustomFlagsSet", true, dss => dss.Taskrigths.CanWriteTextState,
                "mnuCustomFlagsImported", "mnuCustomFlagsSet1", "mnuCustomFlagsSet2", "mnuCustomFlagsSet3",
                "mnuCustomFlagsSet4", "mnuCustomFlagsSet5");
            opClearFlags = OpGroup(opHandler, "mnuCustomFlagsClear", true, dss => dss.Taskrigths.CanWriteTextState,
                "mnuCustomFlagsNotImported", "mnuCustomFlagsClear1", "mnuCustomFlagsClear2", "mnuCustomFlagsClear3",
                "mnuCustomFlagsClear4", "mnuCustomFlagsClear5", "mnuCustomFlagsClearAll");
            // the items join the main form's Format menu
            opFormats = OpGroup(opHandler, "mnuFormat", false, dss => dss.CanTransWrite,
                "mnuFormatTextUpperCasing", "mnuFormatTextLowerCasing", "mnuFormatTextChangeCasing",
                "mnuFormatTextCapitalizeAll", "mnuFormatTextCapitalizeFirst", "mnuFormatTextKanaFullwidth",
                "mnuFormatTextKanaHalfwidth", "mnuFormatTextAsianFullToASCII", "mnuFormatDeleteRLE", "mnuFormatInsertRLE");

            // Each of these groups builds its own operations and is enabled by its own update.
            opFilterText = new FilterTextGroup(filterHandler);
            opView = new FilterViewGroup(filterHandler);
            tsfg = new ToolStripFilterGroup(filterHandler);
            // the quick filters of the toolstrip as a menu too; its items have the names of the toolstrip's buttons
            opQS = new MenuGroup(filterHandler, "mnuViewQuickFilter", true, dss => dss.CanTransRead,
                new IBulkDelegate[] { new BulkFilterDigits(), new BulkFilterPunkt(), new BulkFilterSimilTrans(),
                                      new BulkFilterEqualTrans(), new BulkFilterLengthRel(), new BulkFilterXMLFormats(),
                                      new BulkFilterLineCount() });
        }

        /// <summary>
        /// Every object the factory returns must be an IBulkDelegate, or the Cast throws when the
        /// array is built.
        /// </summary>
        private static AbsBulkOpGroup OpGroup(EventHandler eh, string name, bool addToDropdown, Func<DSSignature, bool> enabled, params string[] keys)
        {
            return new MenuGroup(eh, name, addToDropdown, enabled, BulkDelegateInitFact.CreateBulkOpDelegates(keys).Cast<IBulkDelegate>().ToArray());
        }

        /// <summary>
        /// Each of the three filter groups receives the whole dictionary and picks its plugins
        /// itself.
        /// </summary>
        public void RegisterFilterPlugins(Dictionary<string, IBulkDelegate> filterDict)
        {
            opFilterText.RegisterPlugins(filterDict);
            opView.RegisterPlugins(filterDict);
            tsfg.RegisterPlugins(filterDict);
        }

        /// <summary>
        /// The quick-filter menu and the filter groups are not in opGroups, so they take none of
        /// these plugins.
        /// </summary>
        public void RegisterBlockOpPlugins(Dictionary<string, IBulkDelegate> blockDict)
        {
            foreach (AbsBulkOpGroup g in opGroups)
                g.RegisterPlugins(blockDict);
        }

        public void LocalizeTexts()
        {
            foreach (AbsBulkOpGroup g in allGroups)
            {
                // The parent item's text key is "frmMain." followed by the group's editItemName.
                if (g.MenuItem != null)
                    g.MenuItem.Text = ExLngTxts.ExlngDefTxt("frmMain." + g.editItemName);
                // Operations and MenuEntrys are read by the same index, so the two lists must line
                // up. Null operations and toolstrip groups keep their texts.
                for (int i = 0; i < g.Operations.Count; i++)
                {
                    if (g.Operations[i] != null && !g.isToolStrip)
                        g.MenuEntrys[i].menuitem.Text = ExLngTxts.ExlngDefTxt(g.Operations[i].MenuParas.MenuTextKey);
                }
            }
        }

        /// <summary>
        /// Hands the data source and active window to each of the nine groups, so every menu and
        /// the toolstrip follow the same state.
        /// </summary>
        public void update(DSSignature dss, Window w)
        {
            foreach (AbsBulkOpGroup g in allGroups)
                g.update(dss, w);
        }
    }
}
