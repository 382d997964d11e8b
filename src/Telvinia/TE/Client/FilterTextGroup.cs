/*
 * Builds the text-filter menu group from seven filter delegates and enables its entries according
 * to the active window and the data source's rights.
 */
using System;
using Telvinia.TE.DataSource;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.Client
{
	public class FilterTextGroup : AbsBulkOpGroup
	{
		public FilterTextGroup(EventHandler eh)
			: base(eh, "mnuViewTextFilter", false , true , 
			       new IBulkDelegate[] 
	       {
			   new BulkFilterSpelling(),
	   		   new BulkFilterUpper(), 
	   		   new BulkFilterAmbComp(),
	   		   new BulkFilterUncompressed(),
	   		   new BulkFilterLastRev(),
	   		   new BulkFilterLineCountSingle(),
	   		   new BulkFilterLengthAbs()
	       	})
		{
		}
		
		/// <summary>
		/// Only entries 0 to 3 are gated here, indexed in the delegate order above; the parent menu
		/// needs a translation or translation-memory window and a source that exists and is
		/// readable.
		/// </summary>
		public override void update(DSSignature dss, Window w)
		{
			bool wtrans = w is WindowTranslation;
			bool wtm = w is WindowTranslationMemory;
			MenuEntrys[0].menuitem.Enabled = wtrans && dss.CanTransRead && dss.HasSpellcheck;
			MenuEntrys[1].menuitem.Enabled = wtrans && dss.CanTransRead;
			MenuEntrys[2].menuitem.Enabled = wtrans && dss.CanTransRead && dss.CanTransWrite && dss.IsDB;
			MenuEntrys[3].menuitem.Enabled = wtrans && dss.CanTransRead && dss.IsDB;
			this.MenuItem.Enabled = (wtrans || wtm) && dss.Exists && dss.CanTransRead;
		}
	}
}
