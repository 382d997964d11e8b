using Telvinia.Resources;

namespace Telvinia.Component
{
	public static class exHostState
	{
		/// <summary>The text of a failed host check ("HostState.REFUSED", …), or null when the host is valid.</summary>
		public static string getHostStateError(HostState hs) =>
			hs == HostState.Valid ? null : ExLngTxts.ExlngDefTxt("HostState." + hs);
	}
}
