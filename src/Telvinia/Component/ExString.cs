/*
 * String extension methods, mostly thin wrappers over string, Path, File and Regex. They cover
 * whitespace collapsing, parsing, bounded slicing, splitting, and joining with fixed separators,
 * where the generic myStr overloads join each item's str. A few scan or interleave characters, or
 * shorten text with an ellipsis.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;

namespace Telvinia.Component
{
	using static ExInt;
	using static ExDbl;
	using static ExVal;
	using static ExEnum;
	using static ExIenumerable;
	using static ExTIA;

	using Telvinia.Resources;
	using System.IO;
	using System.Text.RegularExpressions;

	public static class ExString
	{
		/// <summary>
		/// Collapses every run of spaces to one and drops trailing whitespace, then re-indents with
		/// one space per original leading whitespace character: "\t  a   b " gives "   a b". Tabs
		/// inside the text are not collapsed.
		/// </summary>
		public static string Normalize(this string s)
		{
			string work = s;
			string from = " ";
			string to = "  ";
			var pos = s.Length - s.TrimStart().Length;

			while (work.Contains(to))
				work = work.Replace(to, from);
			if (pos > 0)
				work = work.Trim().PadLeft(pos + work.Trim().Length,' ');

			return work;
		}

		/// <summary>
		/// Splitting on each single whitespace character leaves empty pieces between consecutive
		/// whitespace, and those are dropped, so "a  b" gives a and b. SplitWordsForStatistics does
		/// the same with a cached regex.
		/// </summary>
		public static List<string> SplitWordsForStatisticsO(this string text)
		{
			var ret = new List<string>();
			foreach (var p in Regex.Split(text, @"\s", RegexOptions.Compiled))
				if (p != "") ret.Add(p);
			return ret;
		}

		public static int exPrsInt(this string s) => int.Parse(s);
		public static DateTime exPrsDT(this string s) => System.DateTime.Parse(s);
		public static void SaveAs(this string content, string f)=>File.WriteAllText(f,content);
		public static FileInfo toFI(this string s) => new FileInfo(s);
		public static string getPartName(this string s)=>Path.GetFileName(s);
		public static string getPartDir(this string s) => Path.GetDirectoryName(s);
		public static DirectoryInfo toDI(this string s) => new DirectoryInfo(s);

		/// <summary>
		/// A sequence is expanded into separate format arguments, so "{0}-{1}" with [1, 2] gives
		/// "1-2".
		/// </summary>
		public static string exFmt(this string s, IEnumerable<object> ss) => s.exFmt(ss.ToArray());
        public static string exFmt(this string s, object o) => string.Format(s, o);
        public static string exFmt(this string s, params object[] ss) => string.Format(s, ss);

		/// <summary>
		/// True when any single character of cs occurs in s, not when cs occurs as a substring:
		/// "abc" with "xc" gives true.
		/// </summary>
		public static bool exContains(this string s, string cs)=>s.exContains(cs.ToArray());
		public static bool exContains(this string s, params char[] cs) => cs.Any(p=>s.Contains(p));

		public static string exSubStringCutEnd(this string s, int index) => s.Substring(0, s.Length-index);
		/// <summary>
		/// Cuts fromEnd characters off the end first, then fromStart off the front: "abcdef" with 1
		/// and 2 gives "bcd".
		/// </summary>
		public static string exSubStringFrontRear(this string s, int fromStart, int fromEnd)=>
			s.exSubStringCutEnd(fromEnd).Substring(fromStart); 

		/// <summary>
		/// The tuple holds start and length; the overload with TxtSecType ignores the third
		/// element.
		/// </summary>
		public static string exSubString(this string s, (int,int) v) => s.Substring(v.Item1, v.Item2);
		public static string exSubString(this string s, (int,int,TxtSecType) v) => s.Substring(v.Item1, v.Item2);
		public static string exSubString(this string s, TxtSec02 v) => s.Substring(v.Beg, v.Len);
		public static string exSubStringSafe(this string s, int len) => s.exSubStringSafe(0, len);
		/// <summary>
		/// Clamps start and end to the string length, so text past the end is dropped instead of
		/// throwing: "abc" from 2 for 5 gives "c", and from 5 gives an empty string.
		/// </summary>
		public static string exSubStringSafe(this string s, int beg, int len)
		{
			int start = Math.Min(s.Length, beg);
			int end = Math.Min(s.Length, beg+len);
			return s.Substring(start, Math.Max(0, end - start));
		}

		public static string exJoin(this string s, IEnumerable<object> ss) => s.exJoin(ss.Select(p => p.ToString()).Cast<string>().ToArray());
		public static string exJoin(this string s, params object[] ss) => s.exJoin(ss.Select(p=>p.ToString()).Cast<string>().ToArray());
		public static string exJoin(this string s, params string[] ss) => string.Join(s, ss);

		public static List<string> exSplit(this string s, string sep)=>s.Split(new string[] {sep}, StringSplitOptions.None).ToList();
		public static List<string> exSplit(this string s, params string[] seps) => s.Split(seps, StringSplitOptions.None).ToList();
		public static List<string> exSplitNoEmpties(this string s, params char[] seps) => s.Split(seps, StringSplitOptions.RemoveEmptyEntries).ToList();

		public static List<string> exSplit(this string s, char sep) => s.Split(new char[] {sep}, StringSplitOptions.None).ToList();
		public static List<string> exSplitNoEmpties(this string s, char sep) => s.Split(new char[] { sep }, StringSplitOptions.RemoveEmptyEntries).ToList();

		public static List<string> exSplit(this string s, params char[] sep) =>
			s.Split(sep, StringSplitOptions.None).ToList();
		public static string exJoin(this string s, IEnumerable<string> ss) => s.exJoin(ss.ToArray());

		/// <summary>
		/// Whitespace-only text counts as empty here, unlike exIsNullOrEmpty.
		/// </summary>
		public static bool exIsNullOrWS(this string s) => s == null || s.Trim().Equals(String.Empty);
		public static bool exIsNotNullOrWS(this string s) => !s.exIsNullOrWS();

		public static bool exIsNullOrEmpty(this string s) => s == null || s.Equals(String.Empty);
		public static bool exIsNotNullOrEmpty(this string s) => !s.exIsNullOrEmpty();

		public static string exReplace(this string s, char f, string r) => s.Replace(f.ToString(), r);

		static readonly Regex rxSplitWordsForStatistics = new Regex(@"\s", RegexOptions.Compiled);

		public static List<string> SplitWordsForStatistics(this string text) =>
			rxSplitWordsForStatistics.Split(text).Where(p => p != "").ToList();

		/// <summary>
		/// Parses with the invariant culture and float style, so "1.5" and "1e3" count as numbers
		/// whatever the current culture.
		/// </summary>
		public static bool IsNumber(this string s)
		{
			double result;
			return double.TryParse(s, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out result);
		}

		static readonly Regex wordstartend = new Regex(@"^\b.+?\b$", RegexOptions.Compiled);
		static readonly Regex words = new Regex(@"\b.+?\b", RegexOptions.Compiled);

		/// <summary>
		/// Each match is the shortest text between two word boundaries. "abc" is one match and
		/// passes, while "ab cd" gives ab, the space and cd, and fails. wordstartend also needs a
		/// boundary at both ends.
		/// </summary>
		public static bool exIsWord(this string s) => words.Matches(s).Count == 1 && wordstartend.IsMatch(s);

		/// <summary>
		/// Uses the same pattern as words in a separate instance, so exIsWord2 gives the same
		/// results as exIsWord.
		/// </summary>
		static readonly Regex words2 = new Regex(@"\b.+?\b", RegexOptions.Compiled);
		public static bool exIsWord2(this string s) =>
			words2.Matches(s).Count == 1 && wordstartend.IsMatch(s);

		/// <summary>
		/// Null or empty gives null; any other text goes to the Guid constructor, which throws on a
		/// bad format.
		/// </summary>
		public static Guid? exToGuidN(this string s) => s.exIsNullOrEmpty() ? (Guid?)null : new Guid(s);

		public static string ReadUntilDigits(this string s, ref int pos) => s.ReadUntil(ref pos, ExChar.exIsDigit);
		public static string ReadUntilNonDigits(this string s, ref int pos) => s.ReadUntil(ref pos, ExChar.exIsNotDigit);
		/// <summary>
		/// Advances pos while contDel holds and returns the characters passed over, leaving pos on
		/// the first failing character or at the end. The callers above pass ExChar.exIsDigit or
		/// exIsNotDigit as that condition, so "12ab" from 0 with exIsDigit gives "12" and pos 2.
		/// </summary>
		public static string ReadUntil(this string s, ref int pos, Func<char, bool> contDel)
		{
			int start = pos;
			while (pos < s.Length && contDel(s[pos])) pos += 1;
			return s.Substring(start, pos - start);
		}

		public static int exParseInt(this string s) => int.Parse(s);
		/* MyStr */

		public static bool exIsNullOrWS(this myStr s) => s == null || s.str.exIsNullOrWS();
		public static string exToStringOrNull(this object s) => s?.ToString();

		/// <summary>
		/// Splits on backslash and keeps empty pieces, so a leading or doubled separator yields
		/// empty strings.
		/// </summary>
		public static List<string> exTIASplit(this string s) => s.Split('\\').ToList();
		public static string exTIAJoin(this IEnumerable<string> items) => ExChar.exJoin('\\', items);
		public static string exPipeJoin(this IEnumerable<string> items) => ExChar.exJoin('|', items);

		public static string exLowJoin(this IEnumerable<string> items) => ExChar.exJoin('_', items);
		public static string exLowJoin<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exLowJoin();

		public static string exNilJoin(this IEnumerable<string> items) => string.Empty.exJoin(items);
		public static string exNilJoin<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exNilJoin();

		public static string exLinJoin(this IEnumerable<string> items) => "\r\n".exJoin(items);
		public static string exLinJoinMy<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exLinJoin();
		/// <summary>
		/// Unlike the myStr overloads, this one joins each item's ToString text with CRLF.
		/// </summary>
		public static string exLinJoin<T>(this IEnumerable<T> items) =>
			items.Select(p => p.ToString()).exLinJoin();

		public static string exSlashJoin(this IEnumerable<string> items) => ExChar.exJoin('/', items);
		public static string exSlashJoin<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exSlashJoin();

		public static string exBackSlashJoin(this IEnumerable<string> items) => ExChar.exJoin('\\', items);
		public static string exBackSlashJoin<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exBackSlashJoin();

		public static string exBlankJoin(this IEnumerable<string> items) => ExChar.exJoin(' ', items);
		public static string exBlankJoin<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exBlankJoin();

		public static string exSemiJoin(this IEnumerable<string> items) => ExChar.exJoin(';', items);
		public static string exSemiJoin<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exSemiJoin();

		public static string exJoin<T>(this char link, IEnumerable<T> items) where T : myStr =>
			ExChar.exJoin(link, items.Select(p => p.str).ToArray());
		public static string exJoin<T>(this string link, IEnumerable<T> items) where T : myStr =>
			link.exJoin(items.Select(p => p.str).ToArray());

		public static string exCommaJoin(this IEnumerable<string> items) => ", ".exJoin(items);
		public static string exCommaJoin<T>(this IEnumerable<T> items) where T : myStr =>
			items.Select(p => p.str).exCommaJoin();

		public static string exRemoveFromEnd2(this string s, int i) => s.Substring(0, s.Length - i);
		/// <summary>
		/// Keeps the first l characters by removing Length - l from the end: "abcdef" with 3 gives
		/// "abc".
		/// </summary>
		public static string exTrunc(this string s, int l) => l >= s.Length ? s : s.exRemoveFromEnd2(s.Length - l);
		/// <summary>
		/// Long text is cut to l - 3 characters plus "...", so "abcdefgh" with 6 gives "abc...".
		/// With l of 3 or less, only the first l dots are returned, and none for l below 1.
		/// </summary>
		public static string exMaxLenEllipsis(this string s, int l) =>
			s.Length > l
				? l > 3 ? s.exTrunc(l - "...".Length) + "..." : "...".exRemoveFromEnd2(3 - Math.Max(0, l))
				: s;

		/// <summary>
		/// Removes every occurrence of each listed character, one character at a time.
		/// </summary>
		public static string exRem(this string s, params char[] cs)
		{
			string ret = s;
			foreach (var c in cs)
				ret = ret.exReplace(c, "");
			return ret;
		}

		/// <summary>
		/// Interleaves the two strings character by character and appends the rest of the longer
		/// one: "abc" and "12" give "a1b2c". The buffer holds both lengths, so it is filled
		/// exactly.
		/// </summary>
		public static string scrambleLetters(this string s1, string s2)
		{
			var buf = new char[s1.Length + s2.Length];
			int max = Math.Max(s1.Length, s2.Length);
			int pos = 0;
			for (int i = 0; i < max; i++)
			{
				if (i < s1.Length) buf[pos++] = s1[i];
				if (i < s2.Length) buf[pos++] = s2[i];
			}
			return new string(buf);
		}
		}
}
