/*
 * A sorted dictionary that creates missing entries on demand, plus counters built on it. Dic fills
 * a missing key with the def factory whenever the indexer reads or writes it, so unknown keys
 * never throw on read. DicCounterAbs removes a key once its value counts as empty after an
 * increment or decrement. Plus and Minus build a fresh instance of the same runtime type through
 * getEmptySelf. DicCounterInt counts with integers, and DicStringList collects a string list per
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
	public class Dic<K,V>
	{
		readonly private Func<V> def;
		readonly private SortedDictionary<K, V> intern = new SortedDictionary<K, V>();
		public override string ToString() {
			return intern.Keys.Select(p => ExString.exFmt("{0}:{1}", p, intern[p])).exLinJoin();
		}
		public virtual void Clear() {
			this.intern.Clear();
		}
		/// <summary>
		/// Copies def and every entry. Reference-type values are shared with the source, not
		/// cloned.
		/// </summary>
		public Dic(Dic<K,V> source):this(source.def, source.intern){ }
		public Dic(Func<V> def, IDictionary<K,V> init):this(def){ 
			if (init != null) {
				foreach (var k in init.Keys) {
					Add(k, init[k]);
				}
			}
		}
		
		public Dic(Func<V> def) {
			// A null factory falls back to getEmptyValObj.
			this.def = def ?? getEmptyValObj;
		}
		public Dic() {
			this.def = getEmptyValObj;
		}
		public Dic<K,V> getEmptySelf() {
			// The runtime type needs a public parameterless constructor. The new instance gets
			// that constructor's factory, not this instance's def.
			return (Dic<K,V>)this.GetType().GetConstructor(new Type[] { }).Invoke(new object[] { });
		}
		public V getEmptyValObj() {
			try {
				// A failure is reported through ErrHnd.FAIL and returns default(V).
				return ExtRFX.telviniaObject<V>(typeof(V));
			}catch(Exception t) {
				ErrHnd.FAIL(t);
				return default(V);
			}
		}
		/// <summary>
		/// Reading an unknown key stores def() before returning it, so Count grows even on reads.
		/// </summary>
		public V this[K k] {
			get {
				AddOnDemand(k);
				return this.intern[k];
			}
			set {
				AddOnDemand(k);
				this.intern[k] = value;
			}
		}
		public void AddSafeorOW(K k, V v) {
			AddOnDemand(k); this[k] = v;
		}
		public void AddOnDemand(K k) {
			if(!intern.ContainsKey(k))
				Add(k,def());
		}
		public virtual void Add(K k) {
			// A duplicate key is reported through ErrHnd.MARK. Add is still called, and
			// SortedDictionary.Add throws ArgumentException for an existing key.
			if (intern.ContainsKey(k)) ErrHnd.MARK();
			Add(k, def());
		}
		public virtual void Add(K k, V v) {
			intern.Add(k, v);
		}
		public virtual void Remove(K k) {
			this.intern.Remove(k);
		}
		/// <summary>
		/// Keys and Values return new lists in key order, and changing those lists does not touch
		/// the dictionary.
		/// </summary>
		public List<K> Keys { get { return intern.Keys.ToList(); } }
		public List<V> Values { get { return intern.Values.ToList(); } }
		public bool ContainsKey(K k) { return intern.ContainsKey(k); }
		public int Count { get { return this.intern.Count; } }
	}
	public abstract class DicCounterAbs<K, V>: Dic<K, V>
	{
		public abstract bool empty(V v);
		public DicCounterAbs(DicCounterAbs<K, V> init) : base(init) {}
		public DicCounterAbs(Func<V> def, IDictionary<K, V> init) : base(def, init) {}
		public DicCounterAbs(Func<V> def) : base(def) {}
		public DicCounterAbs() {}
		/// <summary>
		/// Example on DicCounterInt: with {a:2}, Countup(a, -2) leaves 0, so a is removed.
		/// </summary>
		public void Countup(K k, V v) {
			AddOnDemand(k); Inc(k, v); RemOnDemand(k); 
		}
		public void Countdn(K k, V v) {
			AddOnDemand(k); if (ContainsKey(k)) Dec(k, v);RemOnDemand(k);
		}
		public void CountdnRange(DicCounterAbs<K,V> dic) {
			foreach(var k in dic.Keys) {
				this.Countdn(k,dic[k]);
			}
		}
		public void CountUpRange(DicCounterAbs<K,V> dic) {
			foreach (var k in dic.Keys) {
				this.Countup(k, dic[k]);
			}
		}
		/// <summary>
		/// X must match the runtime type of this instance, or the cast throws InvalidCastException.
		/// A null dic yields a plain copy.
		/// </summary>
		public X Plus<X>(DicCounterAbs< K, V> dic) where X:DicCounterAbs<K,V> {
			var ret = (X)this.getEmptySelf();
			ret.CountUpRange(this);
			if (dic != null) {
				foreach (var k in dic.Keys) {
					ret.Countup(k, dic[k]);
				}
			}
			return ret;
		}
		public X Minus<X>(DicCounterAbs<K, V> dic) where X : DicCounterAbs<K, V> {
			var ret = (X)this.getEmptySelf();
			ret.CountUpRange(this);
			if (dic != null) {
				foreach (var k in dic.Keys) {
					ret.Countdn(k, dic[k]);
				}
			}
			return ret;
		}
		public abstract void Inc(K k, V v);
		public abstract void Dec(K k, V v);
		public void RemOnDemand(K k) {
			if (empty(this[k])) Remove(k);
		}
	}
	public class DicCounterInt<K> : DicCounterAbs<K, int>
	{
		public override string ToString() {
			return this.Sum.ToString() + base.ToString();
		}
		/// <summary>
		/// Missing keys start at 0.
		/// </summary>
		public DicCounterInt() : base(() => 0) {}
		public DicCounterInt(IEnumerable<K> init, int val) : this() {
			// Repeated keys add up. With val 0 the entries stay at 0, because Inc does not remove
			// empty values.
			foreach(var q in init) { Inc(q, val); }
		}
		public DicCounterInt(DicCounterAbs<K, int> init) : base(init) {}
		public DicCounterInt(IDictionary<K, int> init) : base(() => 0, init) { }
		public override bool empty(int v) {
			return v == 0;
		}
		public override void Inc(K k, int v) {
			this[k] += v;
		}
		public override void Dec(K k, int v) {
			this[k] -= v;
		}
		public static DicCounterInt<K> operator +(DicCounterInt<K> dic1, DicCounterInt<K> dic2) {
			return dic1.Plus<DicCounterInt<K>>(dic2);
		}
		public static DicCounterInt<K> operator -(DicCounterInt<K> dic1, DicCounterInt<K> dic2) {
			// a - b is a plus the negation of b, so keys present only in b come out negative.
			return dic1.Plus<DicCounterInt<K>>(dic2.NEG);
		}
		public DicCounterInt<K> NEG {
			get {
				DicCounterInt<K> ret=new DicCounterInt<K>();
				foreach(var k in this.Keys) {
					ret.Add(k,-this[k]);
				}
				return ret;
			}
		}
		public int Sum {
			get {
				int ret = 0;
				foreach(var v in Values) {
					ret += v;
				}
				return ret;
			}
		}
		public int SumPart(IEnumerable<K> sel) {
			int ret = 0;
			foreach (var k in sel) {
				// ContainsKey is checked first so that the indexer does not create absent keys.
				if (ContainsKey(k)) ret += this[k];
			}
			return ret;
		}
	}
	public class DicStringList : DicCounterAbs<string, List<string>>
	{
		public DicStringList():base(){	}
		/// <summary>
		/// An empty list counts as empty, so a Countup that appends nothing removes the key again.
		/// </summary>
		public override bool empty(List<string> v) {
			return v.Count < 1;
		}
		public void Inc(string k,string v) {
			Inc(k, new List<string>(new[] { v }));
		}
		public override void Inc(string k,  List<string> v) {
			// The indexer creates the list on first use through the default factory.
			this[k].AddRange(v);
		}
		public override void Dec(string k, List<string> v) {
			// Because Dec is not supported, Countdn, CountdnRange and Minus throw
			// NotSupportedException on this type.
			throw new NotSupportedException();
		}
	}
}
