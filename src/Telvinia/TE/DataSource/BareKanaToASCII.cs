/*
 * Converts full-width Asian characters in the raw target text to ASCII through StrCvAll.
 */
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
	public class BareKanaToASCII : AbsBareOpDelegateXFText
	{
		protected override string xform(string t)
		{
			return StrCvAll.ConvertAsianFullToASCII(t);
		}

	}
}
