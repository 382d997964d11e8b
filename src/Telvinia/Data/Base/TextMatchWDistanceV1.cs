/*
 * Scores a search term against a document word by edit distance: CalcDist pairs
 * StrOther.DistDamLev with the longer word's length, and CalcComm turns the getDist result into a
 * score.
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
	public class TextMatchWDistanceV1 : TextMatchWDistance {
		public TextMatchWDistanceV1(string searchTerm, string docWord) : base(searchTerm, docWord) {
		}
		
		public override StringDistResult CalcDist(string w1, string w2) {
			return new StringDistResult(StrOther.DistDamLev(w1,w2), Math.Max(w1.Length, w2.Length));
		}


		public override int CalcComm() {
			var d = getDist();
			// For example, a dstPrc of 25 gives 75.
			return 100 - d.dstPrc;
		}
	}
}
