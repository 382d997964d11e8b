/*
 * ArgumentException subtype whose three constructors pass message and inner exception straight to
 * the base.
 */
using System;

namespace Telvinia.Data.Base
{
	public class HostArgumentException : ArgumentException
	{
		public HostArgumentException() : base()
		{	}

		public HostArgumentException(string s) : base(s)
		{	}

		public HostArgumentException(string s, Exception e) : base(s,e)
		{	}
	}
}
