using Telvinia.TE.Forms;
using Rtf;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Extensions for the DataObject class of the Forms namespace.
    /// </summary>
    static public class ExDataObject
    {
        /// <summary>
        /// Create a copy of all selected cells of <c>dgv</c> including RTF formatting.
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        static public DataObject exCreateDO(this CnPDataGridView dgv)
        {
            DataObject result = new DataObject();
            result.SetData(DataFormats.Rtf, Encoding.UTF8.GetString(RtfDoc.CreateMS(dgv).ToArray())); // as text: Mono's clipboard casts RTF to string

            MemoryStream pMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(dgv.exGetSelectionXMLSpreadsheet()));
            result.SetData("XML Spreadsheet", pMemoryStream);

            string pCSV = dgv.exGetSelectionCSV();
            result.SetData(DataFormats.CommaSeparatedValue, pCSV);
            result.SetData(DataFormats.Text, pCSV);
            result.SetData(DataFormats.UnicodeText, pCSV);

            return result;
        }
    }
}
