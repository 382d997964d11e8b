/*
 * Adds no members to MetaDataBaseSelect and passes every constructor argument straight to it.
 */
namespace Telvinia.Data.Base
{
    public class MetaDataTMSelect : MetaDataBaseSelect
    {
        public MetaDataTMSelect(string name) : base(name) { }

        public MetaDataTMSelect(string name, int version, CreChgUsrDate dates, int txtCnt) : base(name, version, dates, txtCnt) { }
    }
}
