/*
 * Scores a search term against a document word as all-or-nothing: CalcDist gives zero distance
 * when excs.ExEqOrd holds and the longer length otherwise, and CalcComm maps that to 100 or 0.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;

using IO = System.IO;
using Math = System.Math;

namespace Telvinia.Data.Base {
	public class TextMatchWDistanceV2 : TextMatchWDistance {
		public TextMatchWDistanceV2(string searchTerm, string docWord) : base(searchTerm, docWord) {
		}

		public override StringDistResult CalcDist(string w1, string w2) {
			var m = Math.Max(w1.Length, w2.Length);
			return new StringDistResult(excs.ExEqOrd(w1, w2) ? 0 : m, m);
		}


		public override int CalcComm() {
			if (getDist().dst != 0)
				return 0;

			return 100;
		}
	}
}
