/*
 * Trims each line of the row's target formatted text, split on CRLF, with the subclass's Trim. If
 * any line changed, the lines are joined with CRLF again. XFerTags then carries tags over from the
 * current raw target, and the result is written as raw text.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public abstract class BareTrimBase : AbsBareOpDelegate
	{
		public abstract string Trim(string s);

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			bool modified = false;

			TEContentType ct = row.getCT();
			string raw = row.getTxtFT(paraCB.Callback.Culs.Tgt, ct);
			List<string> vl = raw.exSplit("\r\n");
			for (int i = 0; i < vl.Count; i++)
			{
				string trimmed = Trim(vl[i]);
				if (!trimmed.Equals(vl[i]))
				{
					modified = true;
					vl[i] = trimmed;
				}
			}

			// Rows where no line changed are not written.
			if (!modified)
				return;

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < vl.Count; i++)
			{
				sb.Append(vl[i]);
				// No separator after the last line, so " a\r\nb " trimmed at the end gives "
				// a\r\nb".
				if (i + 1 < vl.Count)
					sb.Append("\r\n");
			}
			raw = sb.ToString();
			raw = StringOpsXML.XFerTags(ct, row.getTxtRaw(paraCB.Callback.Culs.Tgt), raw);
			row.setTxtRaw(paraCB.Callback.Culs.Tgt, raw);
		}

	}
}
