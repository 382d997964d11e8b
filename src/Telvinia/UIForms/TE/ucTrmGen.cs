/*
 * Panel with two radio groups, copy granularity and import source. isOK needs an option chosen in
 * each group, and Complete and Split pass through the first group's choice.
 */
using System.Windows.Forms;

namespace Telvinia.UIForms.TE {
	public class ucTrmGen : ucWrapPanel {
		private readonly ucRadioTermCopySplit ucRadioTermCopySplit1;
		private readonly ucRadioTrmImpSrc ucRadioTrnTM1;

		public ucTrmGen() : base(false) {
			ucRadioTermCopySplit1 = new ucRadioTermCopySplit();
			ucRadioTrnTM1 = new ucRadioTrmImpSrc();
			lo.Wrap(ucRadioTermCopySplit1, ucRadioTrnTM1);
		}
		public bool isOK => ucRadioTermCopySplit1.HasOpt && ucRadioTrnTM1.HasOpt;
		public bool Complete => ucRadioTermCopySplit1.Complete;
		public bool Split => ucRadioTermCopySplit1.Split;
	}
}
