/*
 * Abstract ucFillPanel base for a term editor; subclasses hold the TCIF, expose the current edit
 * activity and refresh their grid, optionally selecting a given term.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE
{
	public abstract  class TermEditorBaseNEW : ucFillPanel
	{
		public abstract TCIF TC { get; set; }

		public abstract void updateGridContentAndSel(TrmIF sel = null);

		public abstract TermEditActivity edit { get; protected set; }

        public TermEditorBaseNEW(bool b) : base(b)
        {
        }
    }
}
