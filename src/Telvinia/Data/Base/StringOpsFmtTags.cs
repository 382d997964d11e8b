/*
 * Describes the format tags a text type uses and strips them from strings. StringOpsFmtTagsNone
 * has no tags and an identity Clear. StringOpsFmtTagsBUIF builds begin and end tags for the kinds
 * b, u, i and f from two caller-supplied functions. The pair classes couple a source and a target
 * tag set with a mapping from each source tag to its target tag.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public abstract class StringOpsFmtTagsBase : StringOpsFmtTagsIF
	{
		public abstract string Clear(string s);
		public abstract string[] All { get; }
		public abstract string[] Duplicates { get; }
	}

	public class StringOpsFmtTagsNone : StringOpsFmtTagsBase
	{
		private StringOpsFmtTagsNone()
		{ }
		public override string Clear(string s) => s;
		public override string[] All => new string[0];
		public override string[] Duplicates => new string[0];
		public static readonly StringOpsFmtTagsNone I = new StringOpsFmtTagsNone();
	}
	public class StringOpsFmtTagsBUIF : StringOpsFmtTagsBase
	{
		public StringOpsFmtTagsBUIF(Func<string, string> toBeg, Func<string, string> toEnd,
				string b, string u, string i, string f)
		{
			b1 = toBeg(b);
			u1 = toBeg(u);
			i1 = toBeg(i);
			f1 = toBeg(f);
			b2 = toEnd(b);
			u2 = toEnd(u);
			i2 = toEnd(i);
			f2 = toEnd(f);
			// All lists the four begin tags, then the four end tags, and Clear removes them in
			// that order.
			All = new[] { b1, u1, i1, f1, b2, u2, i2, f2 };
			// Each duplicate is an end tag followed by the begin tag of the same kind. If toBeg(b)
			// gave "<b>" and toEnd(b) gave "</b>", the entry would be "</b><b>".
			Duplicates = new[] { b2+b1, u2+u1, i2+i1, f2+f1 };
		}

		public string b1 { get; }
		public string u1 { get; }
		public string i1 { get; }
		public string f1 { get; }
	    public string b2 { get; }
		public string u2 { get; }
		public string i2 { get; }
		public string f2 { get; }

		public override string[] All { get; }
		public override string[] Duplicates { get; }


		public override string Clear(string s)
		{
			string ret = s;
			foreach (string tag in All)
				ret = ret.Replace(tag, "");
			return ret;
		}

		public StringOpsFmtCount Count(string s) => new StringOpsFmtCount(s, this);
	}

	public abstract class StringOpsFmtTagsPair : SrcTgtPair<StringOpsFmtTagsBase>
	{
		public List<(string, string)> Mapping {get; }
		public StringOpsFmtTagsPair(StringOpsFmtTagsBase s, StringOpsFmtTagsBase t,
				List<(string, string)> map) : base(s, t)
		{
			Mapping = map;
		}

	}
	public class StringOpsFmtTagsPairNONE : StringOpsFmtTagsPair
	{
		public StringOpsFmtTagsPairNONE() : base(StringOpsFmtTagsNone.I, StringOpsFmtTagsNone.I, new List<(string, string)>())
		{}
	}
	public class StringOpsFmtTagsPairBUIF
		: StringOpsFmtTagsPair
	{
		/// <summary>
		/// Mapping pairs each source tag with the target tag of the same kind, begin tags first.
		/// </summary>
		public StringOpsFmtTagsPairBUIF(StringOpsFmtTagsBUIF s, StringOpsFmtTagsBUIF t)
			: base(s, t, new List<(string, string)>
				{
					(s.b1, t.b1), (s.u1, t.u1), (s.i1, t.i1), (s.f1, t.f1),
					(s.b2, t.b2), (s.u2, t.u2), (s.i2, t.i2), (s.f2, t.f2)
				})
				{}
		/// <summary>
		/// These as casts return null if the stored set is not a StringOpsFmtTagsBUIF.
		/// </summary>
		public StringOpsFmtTagsBUIF src2 => Src as StringOpsFmtTagsBUIF;
		public StringOpsFmtTagsBUIF tgt2 => Tgt as StringOpsFmtTagsBUIF;
	}


}
