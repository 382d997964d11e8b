/*
 * Gives split operations a named return type by fixing the pair's element type to NumSplit.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	/// <summary>
	/// Used as return value for the functions that handle a number split
	/// operation on a source and a target object.
	/// </summary>
	public class NumSplitPair : SrcTgtPair<NumSplit>
	{
		public NumSplitPair(NumSplit ns1, NumSplit ns2)
			: base(ns1, ns2) { }
	}
}
