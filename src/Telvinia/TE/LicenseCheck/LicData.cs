/*
 * Holds the process-wide license state in the singleton I: name, program style, license model and
 * a list of LicEntry items for languages and formats. Dongle data comes in through AddData, which
 * decodes the uint array laid out by Dongle_Read_Data. License-file data comes in through
 * ReadLicenseData, which checks each entry's key with LicEncode. clrData resets the state. Set
 * _dngSerNr before AddData, because the name and the entries it adds carry that serial number.
 */
using System;
using System.Collections.Generic;
using Telvinia.Resources;
using Telvinia.Data.Base;


namespace Telvinia.TE.LicenseCheck
{
    public class LicData
    {
        public const string LICENSEKEY = "<LICENSE_KEY>";
        public static readonly LicData I = new LicData();


        public EnumPrgStyle ProgramStyle { get; private set; }

        public string LicenseName { get; private set; }

        internal uint _dngSerNr { get; set; }

        public bool IsValid(ApplicationType a, Cul c) => ExAppType.IsValid(a, c);


        internal string Key { get; private set; } = LICENSEKEY;
        public List<LicEntry> LicEntries { get; } = new List<LicEntry>();

        public string CurrentProgramStyleName  => ExPrgStyle.getFrdly(ProgramStyle);
        public EnumLicModel licModel { get; internal set; }

        public Boolean ShowLic__ { get; private set; }

        /// <summary>
        /// Slot 8 can only raise ProgramStyle, so across several dongles the highest style wins;
        /// Convert.ToInt16 throws if slot 8 exceeds 32767.
        /// </summary>
        internal void ExtendPrgStyle(uint[] var)
        {
            if ((Int16)ProgramStyle < Convert.ToInt16(var[8]))
                ProgramStyle = (EnumPrgStyle)Convert.ToInt16(var[8]);
        }
        /// <summary>
        /// Appends s followed by the current serial number, with S.ENL before it if a name already
        /// exists; for example "A" with serial 123 adds "A123".
        /// </summary>
        internal void AddLicName(string s)
        {
            if (LicenseName != null && LicenseName.Length > 0)
                LicenseName = LicenseName + S.ENL;
            LicenseName = LicenseName + s + this._dngSerNr.ToString();
        }

        /// <summary>
        /// Treats slot 9 as a bit mask: each set bit i adds a valid Format entry named from the
        /// value 2^i and tagged with the serial number, so 0x5 adds entries for 1 and 4.
        /// </summary>
        internal void AddFormats(uint[] var)
        {
            for (int i = 0; i <= 31; i++)
            {
                long lVar = (Int64)Math.Pow(2, i);
                if ((Convert.ToInt64(var[9]) & lVar) == lVar)
                {
                    LicEntries.Add(new LicEntry((long)_dngSerNr,
                                                EnumLicSection.Format,
                                                ExEnumLicFormat.LicNameImport(lVar),
                                                true));
                }
            }
        }

        /// <summary>
        /// Same bit walk as AddFormats, but over slot 13, adding Lang entries.
        /// </summary>
        internal void AddLngs(uint[] var)
        {
            for (int i = 0; i <= 31; i++)
            {
                long lVar = (Int64)Math.Pow(2, i);
                if ((Convert.ToInt64(var[13]) & lVar) == lVar)
                {
                    LicEntries.Add(new LicEntry((long)_dngSerNr,
                                                EnumLicSection.Lang,
                                                ExEnumLicLng.LicNameLanguage(lVar) ,
                                                true));
                }
            }
        }

        internal void AddData(string dName, uint[] var)
        {
            AddLicName(dName);
            ExtendPrgStyle(var);
            AddFormats(var);
            AddLngs(var);

        }

        /// <summary>
        /// A name ending in ";SHOW LICENSE" is stored without that suffix and sets ShowLic__, but
        /// the keys are still checked against the full name. Each language and format entry is
        /// added as valid only when its stored key equals EncStringToKey(full name + entry, Key).
        /// ProgramStyle changes only when its key matches the same way. Returns true on every path.
        /// </summary>
        internal bool ReadLicenseData(LicenseFile licfile)
        {
            if (licfile.LicenseName.EndsWith(";SHOW LICENSE"))
            {
                LicenseName = licfile.LicenseName.Substring(0, licfile.LicenseName.Length - ";SHOW LICENSE".Length);
                ShowLic__ = true;
            }
            else
                LicenseName = licfile.LicenseName;

            for (int i = 0; i <= licfile.Languages.Count - 1; i++)
            {
                    LicEntries.Add(new LicEntry(EnumLicSection.Lang,
                                                licfile.Languages[i].Item1,
                                                licfile.Languages[i].Item2 == LicEncode.EncStringToKey(licfile.LicenseName + licfile.Languages[i].Item1, Key)));
            }

            for (int i = 0; i <= licfile.Formats.Count - 1; i++)
            {
                    LicEntries.Add(new LicEntry(EnumLicSection.Format,
                                                licfile.Formats[i].Item1,
                                                licfile.Formats[i].Item2 == LicEncode.EncStringToKey(licfile.LicenseName + licfile.Formats[i].Item1, Key)));
            }

            if (licfile.PrgStyle.Item2 == LicEncode.EncStringToKey(licfile.LicenseName + licfile.PrgStyle.Item1, Key))
            {
                this.ProgramStyle = ExPrgStyle.toPrgStyle(licfile.PrgStyle.Item1);
            }

            return true;
        }

        /// <summary>
        /// Resets model, style and name and removes all entries; ShowLic__ and _dngSerNr keep their
        /// values.
        /// </summary>
        internal void clrData()
        {
            this.licModel = EnumLicModel.none;
            this.ProgramStyle = EnumPrgStyle.Te;
            this.LicenseName = "";
            this.LicEntries.Clear();
        }

        internal void setData(EnumLicModel model, EnumPrgStyle style, string name)
        {

        }
    }
}
