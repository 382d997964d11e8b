/*
 * Export options panel: a required export file plus the two export checkboxes, packed into a
 * ucTrmExpFrmDta. UsedOnly is the inverse of the Export unused box, and the panel is valid
 * whenever the file input is.
 */
using System.Windows.Forms;
using Telvinia.Component;

namespace Telvinia.UIForms.TE;

public class ucTrmExp : ucWrapPanel {
	private readonly ucChkGrpTrmExp ucChkGrpTrmExp1;
	private readonly ucRequireFile ucRequireFile1;

	public ucTrmExp() : base(false) {
		ucRequireFile1        = new ucRequireFile(true, FileExtEnum.TE_DBMS, "Export file");
		ucChkGrpTrmExp1 = new ucChkGrpTrmExp();
		lo.Wrap(ucRequireFile1, ucChkGrpTrmExp1);
	}
	public ucTrmExpFrmDta frmdta =>  new(){
		UsedOnly = !ucChkGrpTrmExp1.ExportUnused,
		EmptyTgt = ucChkGrpTrmExp1.ExportEmpty,
		fn       = ucRequireFile1. Val,
	};
	public override bool Valid => ucRequireFile1.Valid;
}
