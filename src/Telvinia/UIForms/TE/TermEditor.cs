using System;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE
{
	/// <summary>
	/// The term editor of the terminology window (the old editor base): the terms and relations of the terminology
	/// set in Termi, edited in a ucTermEditor (term lists, properties, relation grid, filter).
	/// </summary>
	public class TermEditor : TermEditorBaseOLD
	{
		readonly ucTermEditor uc;
		TerminologyIF termi;

		public TermEditor(Func<SessionIF> gSess)
		{
			uc = new ucTermEditor(gSess, () => termi?.Culs) { Dock = DockStyle.Fill };
			Controls.Add(uc);
		}

		public override int TermCurrentCount { get { return uc.CountShown; } }
		public override int TermTotalCount { get { return uc.CountAll; } }
		public override Font SourceFont { set { uc.FontSrc = value; } }
		public override Font TargetFont { set { uc.FontTgt = value; } }

		public override void UpdateDataCache(TrmIF newselection, bool updateselection)
		{
			uc.updateGridContentAndSel(newselection);
		}

		public override TerminologyIF Termi
		{
			get { return termi; }
			set
			{
				termi = value;
				uc.TC = value?.TC;
			}
		}
	}
}
