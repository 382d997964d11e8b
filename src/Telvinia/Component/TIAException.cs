/*
 * Carries its text in txt; the base Message is not set from it.
 */
using System;

namespace Telvinia.Component
{
    public class TIAException:Exception
    {
        public string txt { get; protected set; }

        public TIAException(string txt) {

            this.txt = txt;
        }
    }
}
