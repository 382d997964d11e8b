/*
 * Sets or clears a fixed bit mask in a row's flags for the effective target culture. It always
 * writes the result back, even when the value is unchanged.
 */
using System.Data;


using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public abstract class BareFlagsBase : AbsBareOpDelegate
	{
		/// <summary>
		/// Bit index 3 gives mask 1L &lt;&lt; 3 = 8; the shift is done on a long.
		/// </summary>
		public BareFlagsBase(int bitIndex, bool clear)
			: this(1L << bitIndex, clear)
		{
		}

		/// <summary>
		/// A mask-only constructor always clears those bits.
		/// </summary>
		public BareFlagsBase(long mask)
			: this(mask, true)
		{
		}

		public BareFlagsBase(long mask, bool clear)
		{
			Mask = mask;
			_clear = clear;
		}

		public long Mask { get; protected set; }

		private readonly bool _clear;

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			long flags = row.getFlags(paraCB.Callback.Session.DS.EffTgtCul);
			long result = _clear ?
				flags & ~Mask :
				flags | Mask;
			row.setFlags(paraCB.Callback.Session.DS.EffTgtCul, result);
		}
	}
}
