/*
 * Removes every U+202B character from the row's raw target text.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public class BareDeleteRLE : AbsBareOpDelegateXFText
	{
		protected override string xform(string t)
		{
			return t.Replace("\u202B", "");
		}
	}
}
