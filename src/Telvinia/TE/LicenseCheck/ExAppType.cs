/*
 * Decides whether the loaded licence entries in LicData.I cover an application type, a target
 * culture, or both. The culture is reduced to a licence language name through its language group,
 * and the application type to a key through ExApplicationType.toAppKey. IsValid then scans the
 * entries, skipping invalid ones, and picks a check by which of the two keys it obtained. With
 * both keys, a format entry and a language entry must come from the same dongle ID.
 */
using Telvinia.Data.Base;

using System;

namespace Telvinia.TE.LicenseCheck
{
    public static class ExAppType
    {
        /// <summary>
        /// Returns the EnumLicLng name of the first language group of the culture's name, or null
        /// when the culture is null or has no group; IsValid reads null as no culture given.
        /// </summary>
        static string translateCulture(Cul TargetCulture)
        {
            if (TargetCulture == null)
                return null;
            var l = LanguageToGroup.GetLanguageGroup(TargetCulture.Name);
            string _s = null;
            if (l != null && l.Count > 0)
            {
                _s = Enum.GetName(typeof(EnumLicLng), l[0]);
            }
            return _s;
        }

        public static bool IsValid(ApplicationType ApplicationTyperaw,
                     Data.Base.Cul TargetCulture)
        {
            string _appType = ExApplicationType.toAppKey(ApplicationTyperaw);
            string _TargetCulture = translateCulture(TargetCulture);
            #region tryerr
            // A null culture key selects this format-only scan even when the application key is
            // null as well.
            if (_TargetCulture == null)
            {
                for (int i = 0; i <= LicData.I.LicEntries.Count - 1; i++)
                {
                    if (!LicData.I.LicEntries[i].Valid) continue;
                    if (LicData.I.LicEntries[i].LicPart == EnumLicSection.Format
                        && LicData.I.LicEntries[i].KeyIdent == _appType)
                    {
                        return true;
                    }

                    // The comparison is with the member name of EnumLicFormat.ALL; an entry with
                    // that key grants any format here, whatever its section.
                    if (LicData.I.LicEntries[i].KeyIdent == Enum.GetName(EnumLicFormat.ALL.GetType(), EnumLicFormat.ALL))
                    {
                        return true;
                    }
                }
            }
            else if (_appType == null)
            {
                // Language-only scan, used when the culture maps to a licence language but no
                // application key was produced.
                for (int i = 0; i <= LicData.I.LicEntries.Count - 1; i++)
                {
                    if (!LicData.I.LicEntries[i].Valid) continue;
                    if (LicData.I.LicEntries[i].LicPart == EnumLicSection.Lang
                        && LicData.I.LicEntries[i].KeyIdent == _TargetCulture)
                    {
                        return true;
                    }

                    if (LicData.I.LicEntries[i].KeyIdent == Enum.GetName(EnumLicLng.ALL_LANG.GetType(), EnumLicLng.ALL_LANG))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // _DongleID holds the dongle of the latest matching entry, so both flags can only
                // be true for entries sharing one dongle ID. Example: a Format match on dongle A,
                // then a Lang match on B (A's format flag cleared), then a Format match on B
                // returns true.
                string _DongleID = "";
                bool _IsTrueA = false, _IsTrueB = false;
                for (int i = 0; i <= LicData.I.LicEntries.Count - 1; i++)
                {
                    if (!LicData.I.LicEntries[i].Valid) continue;
                    if (LicData.I.LicEntries[i].LicPart == EnumLicSection.Format)
                    {
                        if (LicData.I.LicEntries[i].KeyIdent == _appType
                             || LicData.I.LicEntries[i].KeyIdent == Enum.GetName(EnumLicFormat.ALL.GetType(), EnumLicFormat.ALL))
                        {
                            if (_DongleID == "" || _DongleID == LicData.I.LicEntries[i].DongleID)
                            {
                                _DongleID = LicData.I.LicEntries[i].DongleID;
                                _IsTrueA = true;
                            }
                            else
                            {
                                _DongleID = LicData.I.LicEntries[i].DongleID;
                                _IsTrueA = true;
                                _IsTrueB = false;
                            }
                        }
                    }

                    if (LicData.I.LicEntries[i].LicPart == EnumLicSection.Lang)
                    {
                        if (LicData.I.LicEntries[i].KeyIdent == _TargetCulture
                             || LicData.I.LicEntries[i].KeyIdent == Enum.GetName(EnumLicLng.ALL_LANG.GetType(), EnumLicLng.ALL_LANG))
                        {
                            if (_DongleID == "" || _DongleID == LicData.I.LicEntries[i].DongleID)
                            {
                                _DongleID = LicData.I.LicEntries[i].DongleID;
                                _IsTrueB = true;
                            }
                            else
                            {
                                _DongleID = LicData.I.LicEntries[i].DongleID;
                                _IsTrueB = true;
                                _IsTrueA = false;
                            }
                        }
                    }

                    // Checked after every entry, so the scan stops as soon as both sections are
                    // covered.
                    if ((_IsTrueB && _IsTrueA))
                    {
                        return true;
                    }
                }
            }
            #endregion tryerr
            // Reached when no scan found a match, which includes an empty entry list.
            return false;
        }
    }
}
