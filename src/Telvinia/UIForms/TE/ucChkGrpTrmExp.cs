/*
 * Group of two export-option checkboxes, both checked at the start, read back by label through the
 * Flags dictionary, so the Items and Flags keys must match.
 */
using System.Collections.Generic;

namespace Telvinia.UIForms.TE;

public class ucChkGrpTrmExp : ucChkGrpStr {
	private const string expuse = "Export unused";
	private const string expemp = "Export empty target";
	public ucChkGrpTrmExp() {
		Items = new List<string>(){ expuse, expemp };
		Flags = new Dictionary<string, bool>(){ { expuse, true }, { expemp, true } };
	}
	public bool ExportUnused => Flags[expuse];
	public bool ExportEmpty => Flags[expemp];
}
