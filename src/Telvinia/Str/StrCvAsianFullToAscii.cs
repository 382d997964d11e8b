/*
 * Vice maps each char of the fullwidth block U+FF01 to U+FF5E onto its ASCII counterpart from '!'
 * to '~' and passes every other char through unchanged; Vers throws NotImplementedException.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Str
{
    // https://www.ibm.com/support/knowledgecenter/en/SSLTBW_2.4.0/com.ibm.zos.v2r4.ieac200/zena_fullcut.htm
    public class StrCvAsianFullToAscii : CvStrIF
    {
        /// <summary>
        /// Subtracts 65248 (0xFEE0) inside the range; for example, 65313 (fullwidth 'A') becomes 65
        /// ('A').
        /// </summary>
        static char cvChar(char c)
        {
            int i = Convert.ToInt32(c);
            return Convert.ToChar(i >= 65281 && i <= 65374 ? (i - 65248) : i);
        }

        public string Vers(string s)
        {
            throw new NotImplementedException();
        }

        public string Vice(string s)
        {
            List<char> ret = new List<char>();
            foreach (var pp in s) ret.Add(cvChar(pp));
            return new string(ret.ToArray());

        }
    }

}
