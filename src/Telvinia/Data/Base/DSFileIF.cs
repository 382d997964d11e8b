/*
 * Defines a file-backed data source. It is a DSIF that also exposes its stream's CRC and bytes,
 * and it can save translations for a list of Cul values.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
    public interface DSFileIF : DSIF, IDisposable
    {
        long StreamCRC { get; }
        Byte[] StreamBytes { get; }
        /// <summary>
        /// One overload saves to a path fp; the other saves in place, with an optional backup in a
        /// BackupFileFormat.
        /// </summary>
        void SaveTranslations(PrgSinkIF ps, string fp, List<Cul> culs);
        void SaveTranslations(List<Cul> culs, bool backupFiles, BackupFileFormat backupFileFormat, PrgSinkIF ps);
    }
}
