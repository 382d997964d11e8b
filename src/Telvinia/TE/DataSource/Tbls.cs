using System.Data;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// rows of an imported file before they are written to the database: tbl_translation_header
    /// (one row per text) and tbl_translation (one row per text and culture)
    /// </summary>
    public class Tbls
    {
        public DataTable tbl_header { get; } = new DataTable("tbl_translation_header");
        public DataTable tbl_trans { get; } = new DataTable("tbl_translation");
    }
}
