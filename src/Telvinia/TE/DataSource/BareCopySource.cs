/*
 * Replaces the row's raw target text with its raw source text.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public class BareCopySource : AbsBareOpDelegateXFTextS
	{
		protected override string xform(TxtPair tp)
		{
			return tp.Src;
		}
	}
}
