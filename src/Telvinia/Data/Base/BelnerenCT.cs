using System.Diagnostics.CodeAnalysis;

using Telvinia.Component;

using System;

namespace Telvinia.Data.Base
{
   public class BelnerenCT: BelnerenAbsInvertibleEnum<TEContentType>
    {
        private BelnerenCT() : base(true)
        {
        }
        public override int belneren(TEContentType x, TEContentType y)
        {
            return (int) x - (int) y;
        }

        public static BelnerenCT I = new BelnerenCT();

    }
    public static class ExTEContentType
    {
        /// <exception cref="System.ArgumentException">ct is not the name of a TEContentType.</exception>
        /// <exception cref="System.OverflowException">ct is outside the range of the underlying type. </exception>
        /// <returns>Eine der TEContentType</returns>
        public static TEContentType ParseContentType(this string ct)
        {
            return toContentType(ct);
        }
        public static TEContentType ParseContentType(this Object ct)
        {
            return toContentType(ct);
        }
        public static TEContentType toContentType(this Object o)
        {
            return o is TEContentType ct ? ct : o is string cs ? toContentType(cs) : TEContentType.Unknown;
        }
        public static TEContentType toContentType(this string ct)
        {
            return ExString.exIsNullOrEmpty(ct) ? TEContentType.Unknown : (TEContentType)Enum.Parse(typeof(TEContentType), ct);
        }


        /// <summary>
        /// Ist der Dateityp ein hierarchischer Typ der Art XML
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static bool IsXMLStrict(this TEContentType ct)
        {
            return ct == TEContentType.TIAV11 || ct == TEContentType.WinCCFlex;
        }
        /// <summary>
        /// Ist der Dateityp vom Typ FacTalk
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static bool IsFacTalk(this TEContentType ct)
        {
            return ct == TEContentType.FacTalk;
        }
        /// <summary>
        /// Ist der Dateityp hierarchisch
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static bool hasTags(this TEContentType ct)
        {
            return IsXMLStrict(ct) || IsFacTalk(ct);
        }

      
    }
}
