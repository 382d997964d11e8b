/*
 * Named characters shared across the program, plus two ten-entry arrays in which the entry at
 * index d is the digit character for the value d.
 */
using System;


namespace Telvinia.Resources {
	public static class CharConstants {
		public const Int32 zhZero = 65296;
		public const Int32 IndianZero = 48;

		public const Char PilCrow = '¶';
		/// <summary>
		/// NIL is the null character and differs from blank, which is a space; all these names
		/// share one const declaration.
		/// </summary>
		public const Char blank = ' ', VerticalBar = '|', Separator = 'ᚿ', EqualsSign = '=', Asterisk = '*',
			CarriageReturn = '\r', NewLine = '\n', tab = '\t',
			Underscore = '_', Backslash = '\\', Slash = '/', dot = '.',
			LessThan = '<', Ampersand = '&', GreaterThan = '>',
			QuestionMark = '?', SingleQuote = '\'', DoubleQuote = '"',
			check = '✓', death = '☠',
			warn = '⚠',
			NIL = '\0'; // '\0' = ASCII 0 = NUL

		/// <summary>
		/// Chinese digits 0..9
		/// </summary>
		public static Char[] chineseDigits = new Char[10] { '０', '１', '２', '３', '４', '５', '６', '７', '８', '９' };
		/// <summary>
		/// Indian numbers (Hindi/Bengali/Marathi/...) 0..9
		/// </summary>
		public static readonly Char[] indianDigits = "0123456789".ToCharArray();
	}
}
