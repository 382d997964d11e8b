/*
 * Carries a numeric error code. BareAutoTranslate rethrows it so a failed translation stops the
 * run.
 */
using System;

namespace Telvinia.TE.DataSource
{
	public class AutoTranslateException : Exception
	{
		public int ErrorCode { get; protected set; }

		public AutoTranslateException(int code)
		{
			ErrorCode = code;
		}

		public AutoTranslateException(int code, string message)
			: base(message)
		{
			ErrorCode = code;
		}

	}
}
