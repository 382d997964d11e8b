/*
 * Conversion test for the tc3alarm format, run by TestConversionShell over XML files in the
 * tc3alarm folder.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource.CVMore;

namespace Tests
{
    class TC3AlarmTest : TestConversionShell
    {
        public override FmtEnum Fmt => FmtEnum.tc3alarm;
        public override ProjektFilesVV vvFiles => ProjektFilesVV.FlatDQuadF(FileExtEnum.xml, @"tc3alarm");
    }
}
