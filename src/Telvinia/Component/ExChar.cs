using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    public static class ExChar
 	{

    	public static string exJoin(this char s, params string[] ss)
    	{
    		return ExString.exJoin(s.ToString(), ss.ToArray());
    	}

    	public static string exJoin(this char s, IEnumerable<string> ss)
    	{
    		return ExString.exJoin(s.ToString(), ss.ToArray());
    	}

    	public static bool exIsUP(this char c) { return char.IsUpper(c); }
		public static bool exIsLO(this char c) { return char.IsLower(c); }

 		/// <summary>
		/// Checks whether a char is a letter, like a, Z.
		/// </summary>
		/// <example>
		/// 'a'.exIsLetter() => true,
		/// '2'.exIsLetter() => false.
		/// </example>
		public static bool exIsLetter(this char c)
	    {
	        return char.IsLetter(c);
	    }

        public static bool exIsDigit(this char c)
            {return char.IsDigit(c);}

        public static bool exIsLetterOrDigit(this char s)
                {return Char.IsLetterOrDigit(s);}




		/// <summary>
		/// Returns whether c is not a decimal digit.
		/// </summary>
		/// <param name="c">character to evaluate</param>
		/// <returns></returns>
		/// <example>
		/// `'2'.exIsNotDigit()` returns `false`.
		/// </example>
		public static bool exIsNotDigit(this char c)
	    {
	        return !char.IsDigit(c);
	    }

		/// <summary>
	    /// Checks whether a char is whitespace.
		/// Like space, windows-linebreak or tab and some others.
	    /// </summary>
	    /// <example>
	    /// ' '.exIsWS() will be true;
	    /// '3'.exIsWS() will be false;
	    /// </example>
	    public static bool exIsWS(this char c)
	    {
	        return char.IsWhiteSpace(c);
	    }

        public static bool isWS(this char s)
        {
            return char.IsWhiteSpace(s);
        }

        public static bool isLet(this char s)
        {
            return char.IsLetter(s);
        }

        public static bool isLDg(this char s)
        {
            return char.IsLetterOrDigit(s);
        }

        public static bool isDig(this char s)
        {
            return char.IsDigit(s);
        }

        public static bool isSpc(this char s)
        {
            return
            !( isLDg(s) || isWS(s) );
        }

    }
}
