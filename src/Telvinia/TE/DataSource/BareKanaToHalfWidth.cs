/*
 * Converts katakana in the raw target text to the half-width form through StrCvAll.
 */
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
	public class BareKanaToHalfWidth : AbsBareOpDelegateXFText
	{
		protected override string xform(string t)
		{
			return StrCvAll.ConvertKatakanaToHalfwidthForm(t);
		}

	}
}
