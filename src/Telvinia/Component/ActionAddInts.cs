/*
 * Builds small integer and object workloads. The base class fills data1 with 0 to cnt-1, and two
 * subclasses sum that list, one through the exForEach extension with a lambda and one with
 * foreach. ActionAddlist and ActionNewObj allocate fixed batches of values or objects.
 */
using System.Collections.Generic;

namespace Telvinia.Component {
	public abstract class ActionAddInts {
		private readonly int cnt;
		protected List<int> data1;

		/// <summary>
		/// For example, cnt 3 gives [0, 1, 2], and zero or a negative cnt leaves the list empty.
		/// </summary>
		public ActionAddInts(int cnt) {
			this.cnt = cnt;
			data1 = new List<int>();
			for (int a = 0; a < this.cnt; a++) {
				data1.Add(a);
			}
		}
	}

	public class ActionAddIntsLambda : ActionAddInts {
		public ActionAddIntsLambda(int c) : base(c) { }

		public void go() {
			// The sum of 0 to cnt-1 is cnt*(cnt-1)/2, which exceeds int range once cnt passes
			// 65536, so the total is kept in a long.
			long ret = 0;
			data1.exForEach(p => ret += p);
		}
	}

	public class ActionAddIntsIter : ActionAddInts {
		public ActionAddIntsIter(int c) : base(c) { }

		public void go() {
			long ret = 0;
			foreach (var p in data1) {
				ret += p;
			}
		}
	}

	public class ActionAddlist {
		public List<int> go() {
			var ret = new List<int>();
			for (int a = 0; a < 1111; a++) {
				ret.Add(a);
			}
			return ret;
		}
	}


	public class ActionNewObj {
		private readonly int loop;

		public ActionNewObj(int loop = 111) {
			this.loop = loop;
		}



		public List<object> go() {
			var ret = new List<object>();
			for (int a = 0; a < 1111; a++) {
				ret.Add(new object());
			}
			return ret;
		}

		public void go2() {
			var s = 1;
			for (int a = 0; a < loop; a++) {
				s = add(s, a);
			}
		}

		/// <summary>
		/// Returns s + d, since the loop body runs once. Each call also allocates five objects.
		/// With the default loop of 111, go2 ends with s = 1 + 6105 = 6106.
		/// </summary>
		public int add(int s, int d) {
			for (int a = 0; a < 1; a++) {
				var dd = new object();
				var d2 = new object();
				var d3 = new object();
				var d4 = new object();
				var d5 = new object();
				s += d;
			}
			return s;
		}
	}
}
