using System.Drawing;

namespace Telvinia.Data.RalroRix
{
    /// <summary>
    /// Any size of of text convrtor  (e.g. from a something simple as a rtf or some simple html description). It's targetformat is the current format of this assembly
    /// </summary>
    public interface TextParserIF
    {
        /// <summary>
        /// Default font of content imported
        /// </summary>
        System.Drawing.Font DefaultFont
        {
            get;
            set;
        }

        /// <summary>
        /// Default force color of data imported to standard color
        /// </summary>
        System.Drawing.Color DefaultForeColor
        {
            get;
            set;
        }

        /// <summary>
        /// Default backcolor of data imported to standard backcolor
        /// </summary>
        System.Drawing.Color DefaultBackColor
        {
            get;
            set;
        }

        /// <summary>
        /// Converts a raw string to the Current format
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        DocumentIF RawToDoc(string data);


        /// <summary>
        /// Converts a Current DataObject (e.g. a document) to a raw string
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        string DocToRaw(DocumentIF content);
    }
}
