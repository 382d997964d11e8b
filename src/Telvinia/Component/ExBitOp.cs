/*
 * Extension methods that apply a BitOp to a long, setting, clearing or toggling the bits of a mask
 * or of one index.
 */
namespace Telvinia.Component {
	public static class ExBitOp {
		public static long OperateIndex(this BitOp op, long oldv, int index) {
			// 1L keeps the shift 64-bit; for example, index 3 gives mask 8.
			return OperateMask(op, oldv, 1L << index);
		}

		public static long OperateMask(this BitOp op, long oldv, long mask) {
			switch (op) {
				case BitOp.Set:
					return oldv | mask;
				case BitOp.Clear:
					return oldv & ~mask;
				case BitOp.Toggle:
					return oldv ^ mask;
				default:
					throw null;
			}
		}
	}
}
