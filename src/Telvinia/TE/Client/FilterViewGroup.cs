/*
 * Builds a one-entry view menu group whose code-page filter is shown only in the PROGEdit program
 * style and is enabled for readable database sources in translation windows with text-state
 * rights.
 */
using System;
using Telvinia.TE.DataSource;
using Telvinia.UIForms.TE;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.TE.Client
{
	public class FilterViewGroup : AbsBulkOpGroup
		{
		public FilterViewGroup(EventHandler eh)
			: base(eh, "mnuView", false, true, 
			       new IBulkDelegate[]{ new BulkFilterCodePage()
		       	})
		{
			this.MenuEntrys[0].menuitem.Visible = (LicData.I.ProgramStyle == EnumPrgStyle.PROGEdit);
		}

		public override void update(DSSignature dss, Window w)
		{
			bool wtrans = w is WindowTranslation;
			MenuEntrys[0].menuitem.Enabled = (dss.Exists && dss.IsDB && dss.CanTransRead) && wtrans && dss.Taskrigths.CanReadTextState;
			// The parent menu depends on the source-type flag rather than on Exists.
			MenuItem.Enabled = (dss.IsPGSQL_or_IsDCCXML) && wtrans && dss.Taskrigths.CanReadTextState;
		}
	}
}
