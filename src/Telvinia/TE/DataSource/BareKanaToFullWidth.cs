/*
 * Converts katakana in the raw target text to the full-width form through StrCvAll.
 */
using Telvinia.Data.Base;
using Telvinia.Str;



namespace Telvinia.TE.DataSource
{
	public class BareKanaToFullWidth : AbsBareOpDelegateXFText
	{
		protected override string xform(string t)
		{
			return StrCvAll.ConvertKatakanaToFullwidthForm(t);
		}

	}
}
