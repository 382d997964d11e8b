/*
 * Declares Disp as a CvStrIF converter; its Vers and Vice both throw NotImplementedException when
 * called.
 */
using System;

namespace Telvinia.Str
{
    public class Disp : CvStrIF
    {
        public string Vers(string s)
        {
            throw new NotImplementedException();
        }

        public string Vice(string s)
        {
            throw new NotImplementedException();
        }
    }
}
