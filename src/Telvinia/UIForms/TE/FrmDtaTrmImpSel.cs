/*
 * Holds the choices of a term import selection: the file, a set of boolean switches and an
 * ImportModes value. All setters are internal, so only code in the same assembly fills it in,
 * while any caller can read it.
 */
using Telvinia.Data.Base;
using Telvinia.TE.Forms;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
	public class FrmDtaTrmImpSel
	{
		public string File { get; internal set;}
		public bool useTrm { get; internal set; }
		public bool useTrn { get; internal set; }
		public bool useTM { get; internal set; }
		public bool useDB { get; internal set; }
		public bool useFile { get; internal set; }
		public bool useCurr { get; internal set; }
		public bool useTgt { get; internal set; }
		public bool Split { get; internal set; }
		public bool LowerCase { get; internal set; }
		public bool RemDupl { get; internal set; }
		public ImportModes Mode { get; internal set; }
	}
}
