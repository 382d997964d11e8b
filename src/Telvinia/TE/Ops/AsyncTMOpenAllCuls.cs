/*
 * Opens the translation memory without a culture pair in the background; a failure is only logged,
 * not shown to the user.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncTMOpenAllCuls: BWEventHandlerEmpty
	{
		readonly TranslationMemoryIF tm;

		public AsyncTMOpenAllCuls(TranslationMemoryIF tm)
		{ this.tm=tm; }

		public override void Run2(WorkArgs e)
		{ tm.Open(e.ps); }

		public override void Error(ComplArgs e)
		{ LogError("Opening translation memory failed",e.Error); }
	}
}
