/*
 * Builds the quick-filter tool strip from fifteen slots, two of them null, and enables each entry
 * according to the active window and the data source's translation, term, translation-memory and
 * tag rights. Entry indexes match array positions, so reordering the array means updating every
 * index below.
 */
using System;
using Telvinia.TE.DataSource;
using Telvinia.UIForms.TE;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.TE.Client
{
	public class ToolStripFilterGroup : AbsBulkOpGroup
	{
		public ToolStripFilterGroup(EventHandler eh)
			: base(eh, "tsQSFilter", true, true , new IBulkDelegate[] 
	       {
			   new BulkFilterDigits(), 
	   		   new BulkFilterPunkt(), 
	   		   new BulkFilterSimilTrans(), 
	   		   new BulkFilterEqualTrans(), 
	   		   new BulkFilterLengthRel(), 
	   		   new BulkFilterXMLFormats(), 
	   		   new BulkFilterLineCount(), 
	   		   null, 
	   		   new BulkFilterUnusedTermExt(), 
	   		   new BulkFilterUsedTerm(), 
	   		   new BulkFilterNoTerm(), 
	   		   null,
	   		   new BulkFilterTMUnused(),
	   		   new BulkFilterTMUsed(),
	   		   new BulkFilterTMMultiMatches()
				})
		{
			// Slots 7 to 14 are shown only in the PROGEdit program style; they are the term and
			// translation-memory filters plus the null slots at 7 and 11.
			bool suite = LicData.I.ProgramStyle == EnumPrgStyle.PROGEdit;
			this.MenuEntrys[7].menuitem.Visible = 
				this.MenuEntrys[8].menuitem.Visible =
				this.MenuEntrys[9].menuitem.Visible =
				this.MenuEntrys[10].menuitem.Visible =
				this.MenuEntrys[11].menuitem.Visible = 
				this.MenuEntrys[12].menuitem.Visible =
				this.MenuEntrys[13].menuitem.Visible =
				this.MenuEntrys[14].menuitem.Visible = suite;
		}
		
		public override void update(DSSignature dss, Window w)
		{
			// Every entry needs an existing, readable source and a translation window. Entry 5
			// also needs tag support, entries 8 to 10 term read access, and entries 12 to 14
			// translation-memory read access; slots 7 and 11 are never changed here.
			bool wtrans = w is WindowTranslation;
			MenuEntrys[0].menuitem.Enabled = dss.Exists &&dss.CanTransRead && wtrans;
			MenuEntrys[1].menuitem.Enabled = dss.Exists &&dss.CanTransRead && wtrans;
			MenuEntrys[2].menuitem.Enabled = dss.Exists &&dss.CanTransRead && wtrans;
			MenuEntrys[3].menuitem.Enabled = dss.Exists &&dss.CanTransRead && wtrans;
			MenuEntrys[4].menuitem.Enabled = dss.Exists &&dss.CanTransRead && wtrans;
			MenuEntrys[6].menuitem.Enabled = dss.Exists &&dss.CanTransRead && wtrans;
			
			MenuEntrys[5].menuitem.Enabled = dss.Exists && dss.CanTransRead && wtrans && dss.CanWCCTag;
			
			MenuEntrys[8].menuitem.Enabled = dss.Exists && dss.CanTransRead && wtrans && dss.HasTerm && dss.CanTermRead;
			MenuEntrys[9].menuitem.Enabled = dss.Exists && dss.CanTransRead && wtrans && dss.HasTerm && dss.CanTermRead;
			MenuEntrys[10].menuitem.Enabled = dss.Exists && dss.CanTransRead && wtrans && dss.HasTerm && dss.CanTermRead;
			
			MenuEntrys[12].menuitem.Enabled = dss.Exists && dss.CanTransRead && wtrans && dss.HasTM && dss.CanTMRead;
			MenuEntrys[13].menuitem.Enabled = dss.Exists && dss.CanTransRead && wtrans && dss.HasTM && dss.CanTMRead;
			MenuEntrys[14].menuitem.Enabled = dss.Exists && dss.CanTransRead && wtrans && dss.HasTM && dss.CanTMRead;
			// The whole strip is enabled whenever the source exists, even when individual entries
			// stay disabled.
			this.ToolStrip.Enabled = dss.Exists;
		}
	}
}
