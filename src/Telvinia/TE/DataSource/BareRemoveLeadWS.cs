/*
 * Strips leading whitespace from each target line through BareTrimBase.
 */
using System;

namespace Telvinia.TE.DataSource
{
	public class BareRemoveLeadWS : BareTrimBase
	{
		public override string Trim(string s)
		{
			return s.TrimStart();
		}
	}
}
