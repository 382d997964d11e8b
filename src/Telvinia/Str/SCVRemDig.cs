/*
 * Vice keeps only the characters that ExChar.exIsNotDigit accepts, which drops digits; Vers throws
 * NotImplementedException.
 */
using Telvinia.Component;
using System;
using System.Linq;
using System.Text;

namespace Telvinia.Str
{
    // Remove Digit
    public class SCVRemDig : CvStrIF
    {
        public string Vers(string s)
        {
            throw new NotImplementedException();
        }

        public string Vice(string s)
        {
            StringBuilder tmp = new StringBuilder();
            for(int i = 0; i < s.Length; i++)
            {
                // Checks each char on its own, so the kept characters keep their original order.
                if (ExChar.exIsNotDigit(s[i])) tmp.Append(s[i]);
            }
            return tmp.ToString();
        }
    }
}
