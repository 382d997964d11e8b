using System.Data;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// access to the rows of the database tables as read or built on import: tbl_translation_header
    /// (Head) and tbl_translation (Trns)
    /// </summary>
    public static class ExDataRowDB
    {
        public static int getHeadTrnID(this DataRow row) => (int)row[TblTH.tbl_translation_header_datafield_id];

        public static void setHeadTrnAble(this DataRow row, bool v) => row[TblTH.tbl_translation_header_datafield_translatable] = v;

        public static void setTrnsCul(this DataRow row, string v) => row[TblTD.tbl_translation_datafield_culture] = v;

        public static void setTrnsTxt(this DataRow row, string v) => row[TblTD.tbl_translation_datafield_txt] = v;

        public static void setTrnsTID(this DataRow row, object v) => row[TblTD.tbl_translation_datafield_tid] = v;
    }
}
