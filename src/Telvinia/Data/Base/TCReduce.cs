/*
 * Abstract step that turns a term collection into a reduced TCIF, given a progress sink.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public abstract class TCReduce
	{
		public abstract TCIF Reduce(PrgSinkIF ps,TCIF tc);
	}
}
