/*
 * Vice removes characters that ExChar.exIsDigit accepts, unless ignoreplaceholders is set and
 * StringOpsXML.FldTELVINIAIs holds at that index; Vers throws NotImplementedException.
 */
using Telvinia.Data.Base;
using Telvinia.Component;
using System;
using System.Linq;
using System.Text;

namespace Telvinia.Str
{
    // Remove Digit
    public class SCVRemNum : CvStrIF
    {
        /// <summary>
        /// Fixed at construction; when false, every digit is removed.
        /// </summary>
        public bool ignoreplaceholders { get; }
        public SCVRemNum(bool ignoreplaceholders) { this.ignoreplaceholders = ignoreplaceholders; }
        public string Vers(string s)
        {
            throw new NotImplementedException();
        }

        public string Vice(string s)
        {
            StringBuilder tmp = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (ExChar.exIsDigit(s[i]))
                {
                    // Tests each digit by its own index, so a digit is kept only where
                    // FldTELVINIAIs holds at its own position.
                    if (ignoreplaceholders && StringOpsXML.FldTELVINIAIs(s, i)) tmp.Append(s[i]);
                }
                else
                {
                    tmp.Append(s[i]);
                }
            }
            return tmp.ToString();
        }
    }
}
