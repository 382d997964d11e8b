/*
 * Parses a string into a HighlightMode and returns the fallback (Comparative unless another is
 * given) whenever ExEnum.toEnum throws for any reason.
 */
using Telvinia.Component;
using System;

namespace Telvinia.Data.Base
{
    public static class ExHighlightMode
    {
        public static HighlightMode toHighlightMode(this string s, HighlightMode fallback = HighlightMode.Comparative)
        {
            try
            {
                return Telvinia.Component.ExEnum.toEnum<HighlightMode>(s);
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}
