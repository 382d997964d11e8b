/*
 * Builds the clipboard object for a copied document: the document itself under the private format
 * that TextArea.Paste looks for first, and its plain text as Unicode and ANSI text, which Paste
 * and other programs fall back to.
 */
using System.Windows.Forms;

using Telvinia.Data.RalroRix;
using Telvinia.Data.RalroRix.Properties;

namespace Telvinia.TE.Forms
{
    public static class ExDataObject
    {
        /// <summary>
        /// Создает объект DataObject на основе переданного Document
        /// с форматом DATAFORMAT для внутренних нужд
        /// </summary>
        public static DataObject getDO(this DocumentIF d)
        {
            string str = d.GetText();
            DataObject DataObject = new DataObject();
            DataFormats.Format format = DataFormats.GetFormat(Data.RalroRix.Properties.Resources.DATAFORMAT);
            // With autoConvert false, the document is offered only under this one format name and
            // not converted to other formats.
            DataObject.SetData(format.Name, false, d);
            DataObject.GetData(format.Name);
            DataObject.SetData(DataFormats.UnicodeText, str);
            DataObject.SetData(DataFormats.Text, str);
            return DataObject;
        }
    }
}
