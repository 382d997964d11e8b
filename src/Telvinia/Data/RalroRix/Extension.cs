/*
 * Turns a Point into a DocPosAbs, passing Y before X to DocPosFac.Create.
 */
using System.Drawing;
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix {
	public static class extension {
		public static DocPosAbs toCaret(this Point p) {
			return DocPosFac.Create(p.Y, p.X);
		}
	}
}
