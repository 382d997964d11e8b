/*
 * Maps a license-file line to the section it opens by matching a bracketed header at the start of
 * the line. The checks run in order, and any other line, including a header preceded by spaces,
 * yields EnumLicSection.None.
 */
using System;

namespace Telvinia.TE.LicenseCheck
{
    public static class ExLicFileSection
    {
        /// <summary>
        /// Called as an extension on a null string, the first StartsWith throws
        /// NullReferenceException.
        /// </summary>
        public static EnumLicSection toLicFileSection(this string s)
        {
            if (s.StartsWith("[LicName]"))
                return EnumLicSection.Name;
            if (s.StartsWith("[LicKey_Language]"))
                return EnumLicSection.Lang;
            if (s.StartsWith("[LicKey_ImExport]"))
                return EnumLicSection.Format;
            if (s.StartsWith("[LicKey_PrgStyle]"))
                return EnumLicSection.PrgStyle;
            if (s.StartsWith("[LicServer]"))
                return EnumLicSection.Server;
            return EnumLicSection.None;
        }
    }
}
