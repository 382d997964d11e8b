/*
 * Declares an abstract UserControl contract for term editors with current and total counts,
 * write-only source and target fonts, a cache refresh and a TerminologyIF. TermEditorBaseOLD2
 * meets that contract without behaviour.
 */
using Telvinia.Data.Base;
using System.Drawing;

namespace Telvinia.UIForms.TE
{
	public abstract class TermEditorBaseOLD : System.Windows.Forms.UserControl
	{
		public abstract int TermCurrentCount { get; }
		public abstract int TermTotalCount { get; }
		public abstract Font SourceFont { set; }
		public abstract Font TargetFont { set; }
		public abstract void UpdateDataCache(TrmIF newselection, bool updateselection);
		public abstract TerminologyIF Termi { get; set; }

        public TermEditorBaseOLD()
        {
        }
    }

	public class TermEditorBaseOLD2 : TermEditorBaseOLD
	{
        public TermEditorBaseOLD2()
        {
        }

        /// <summary>
        /// Both counts are always zero, and the font setters and UpdateDataCache discard their
        /// input; only Termi keeps a value.
        /// </summary>
        public override int TermCurrentCount { get { return 0; } }
		public override int TermTotalCount { get { return 0; } }
		public override Font SourceFont { set { } }
		public override Font TargetFont { set { } }
		public override void UpdateDataCache(TrmIF newselection, bool updateselection)
		{ }
		public override TerminologyIF Termi { get; set; }
	}
}
