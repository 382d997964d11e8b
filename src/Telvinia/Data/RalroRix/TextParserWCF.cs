/*
 * Reads and writes the WinCC flexible flavour of the shared XML text format, with "f" as the flash
 * tag. ImgRead keeps a field's whole markup as its image's raw text and pulls the values of its
 * child elements into a FieldImageWCFTag. ImgWrite writes that raw text back unchanged, so fields
 * are saved as they were read. Index values of placeholder fields collect in Placeholders, and
 * DocToRawHoook emits one placeholder field per entry at the end of the body.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

namespace Telvinia.Data.RalroRix
{
    internal class TextParserWCF : TextParserXMLBase<FieldImageWCFBase>
    {
        /// <summary>
        /// Filled during ImgRead from each "index" child of a placeholder field, in document order,
        /// and written out by DocToRawHoook.
        /// </summary>
        public List<string> Placeholders { get; } = new List<string>();

        public TextParserWCF() : base(TEContentType.WinCCFlex) { }

        public override string FlashTag
        {
            get { return "f"; }
        }

        public const string ATTRTYPE = "type",
                    HANDLE = "handle",
                    LISTHANDLE = "textlisthandle",
                    LISTTAGHANDLE = "taghandle",
                    DECPLACES = "decimalplaces",
                    DATATYPE = "datatype",
                    LENGTH = "length",
                    INDEX = "index",
                    FORMATPATTERN = "formatpattern",
                    CONTROLTAG = "controltag",
                    HANDLETYPE = "handletype",
                    zzzz = null;

        #region RETRIEVE
        protected override FieldType getFieldType(string type)
        {
            return exFieldType.exToFieldTypeMaster(type);
        }

        protected override string getXmlTagType(FieldType type)
        {
            return type.exToStringMaster();
        }

        protected override void ImgRead(XmlTextReader reader, DocumentIF doc)
        {
            // ReadOuterXml moves the outer reader past the field, so its copied markup is parsed
            // again by a reader over a UTF-8 MemoryStream. Read positions that reader on the field
            // element so its type attribute can be read.
            var raw = reader.ReadOuterXml();
            var bytes = System.Text.Encoding.UTF8.GetBytes(raw);
            var stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Seek(0, SeekOrigin.Begin);
            var read = System.Xml.XmlReader.Create(stream);
            read.Read();

            // Values not found in the markup stay at these defaults: an empty handle, data type
            // and tag handle; zero length and decimal places; and a null format, control tag and
            // handle type.
            string handle = "", format = null, controltag = null;
            int length = 0, decPlaces = 0;
            string dataType = "", handletype = null, taglist = "";
            if (read.MoveToAttribute("type"))
            {
                if (read.Value != null)
                {
                    var t = getFieldType(read.Value);
                    switch (t)
                    {
                        // Each case reads on until the field's own end element and skips the end
                        // tags of child elements. Each recognised child's text is read with
                        // ReadString, and length and decimalplaces are converted by XmlConvert.
                        // Nodes whose names match no case, such as whitespace between children,
                        // are passed over.
                        case FieldType.tag:
                            while (read.Read())
                            {
                                if(read.NodeType == XmlNodeType.EndElement)
                                {
                                    if (read.Name == "field") break;
                                    continue;
                                }
                                switch (read.Name)
                                {
                                    case "handletype": handletype = read.ReadString(); break;
                                    case "length": length = System.Xml.XmlConvert.ToInt32(read.ReadString()); break;
                                    case "decimalplaces": decPlaces = System.Xml.XmlConvert.ToInt32(read.ReadString()); break;
                                    case "datatype": dataType = read.ReadString(); break;
                                    case "handle": handle = read.ReadString(); break;
                                    case "controltag": controltag = read.ReadString(); break;
                                    case "formatpattern": format = read.ReadString(); break;
                                }
                            }
                            break;
                        case FieldType.textlist:
                            while (read.Read())
                            {
                                if (read.NodeType == XmlNodeType.EndElement)
                                {
                                    if (read.Name == "field") break;
                                    continue;
                                }
                                switch (read.Name)
                                {
                                    case "handletype": handletype = read.ReadString(); break;
                                    case "length": length = System.Xml.XmlConvert.ToInt32(read.ReadString()); break;
                                    // In a text list, the textlisthandle value is kept as the
                                    // handle, and the taghandle value goes to taglist.
                                    case "textlisthandle": handle = read.ReadString(); break;
                                    case "taghandle": taglist = read.ReadString(); break;
                                }
                            }

                            break;
                        // Each index child adds its text to Placeholders, so a field with several
                        // index children adds several entries.
                        case FieldType.placeholder:
                            while (read.Read())
                            {
                                if (read.NodeType == XmlNodeType.EndElement)
                                {
                                    if (read.Name == "field") break;
                                    continue;
                                }
                                switch (read.Name)
                                {
                                    case "index": Placeholders.Add(read.ReadString()); break;
                                }
                            }
                            break;

                        // Unknown types and INVALIDREF only skip to the field's end, and the image
                        // still gets the default values.
                        default:
                        case FieldType.INVALIDREF:
                            while (read.Read() && !(read.NodeType == XmlNodeType.EndElement && read.Name == "field")) { }
                            break;
                    }
                }
            }
            Font curfont = new Font("Courier New", DefaultFont.Size);
            // Every field type becomes a FieldImageWCFTag, drawn in Courier New at the default
            // font's size. It is placed at pos_ and takes one column.
            var img = new FieldImageWCFTag(raw, curfont, handle, length, decPlaces, dataType, handletype, controltag, format);

            doc.Insert(pos_, img);
            pos_.Column++;
        }
        #endregion

        // the placeholders read stay in their fields' raw markup: only those added after the parse go to the hook
        protected override void clear()
        {
            base.clear();
            Placeholders.Clear();
        }

        #region SAVE
        protected override void ImgWrite(XmlWriter writer, FieldImageWCFBase image)
        {
            // Writes the stored markup verbatim, so a field is saved exactly as it was read.
            writer.WriteRaw(image.Raw);
        }

        public override string DocToRaw(DocumentIF content)
        {
            // ct is the content type given to the constructor: WinCCFlex documents are serialised
            // as XML, and any other document as its plain text.
            if (content.ContentType == ct) return DocToRaw2(content);
            return ExDocumentIFTxt.GetText(content);
        }

        #endregion SAVE

        protected override void DocToRawHoook(DocumentIF doc, XmlTextWriter writer)
        {
            // Runs just before the root element closes and adds one field of type placeholder per
            // stored index. WriteFullEndElement forces an explicit closing tag.
            foreach (var index in Placeholders)
            {
                writer.WriteStartElement("field");
                writer.WriteAttributeString(ATTRTYPE, "placeholder");
                writer.WriteElementString("index", index.ToString());
                writer.WriteFullEndElement();
            }
        }
    }
}
