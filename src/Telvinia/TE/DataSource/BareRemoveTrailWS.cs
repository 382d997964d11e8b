/*
 * Strips trailing whitespace from each target line through BareTrimBase.
 */
using System;

namespace Telvinia.TE.DataSource
{
	public class BareRemoveTrailWS : BareTrimBase
	{
		public override string Trim(string s)
		{
			return s.TrimEnd();
		}
	}
}
