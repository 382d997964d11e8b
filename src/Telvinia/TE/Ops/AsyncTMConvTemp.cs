/*
 * Runs the TM conversion for the entries tied to the open data source's file name in the
 * background. The success callback runs only when it completes; a failure is logged and shown
 * instead.
 */
using System;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	/// <summary>makes the temporary TM entries of the open data source permanent</summary>
	public class AsyncTMConvTemp: BWEventHandlerEmpty
	{
		readonly SessionIF s;
		readonly Action success;

		public AsyncTMConvTemp(SessionIF s,Action success)
		{ this.s=s; this.success=success; }

		public override void Run2(WorkArgs e)
		{ s.TM.ConvertTemporaryEntries(e.ps,s.DS.Filename); }

		public override void Success(ComplArgs e)
		{ success?.Invoke(); }

		public override void Error(ComplArgs e)
		{
			LogError("Converting temporary entries failed",e.Error);
			MsgErrorGen(e.Error);
		}
	}
}
