/*
 * Reads and writes the TIA flavour of the shared XML text format. The base class walks the markup,
 * and this class supplies "blink" as the flash tag, maps type names through the master field-type
 * conversions, and handles "field" elements. ImgRead keeps a field's whole markup as the image's
 * raw text. ImgWrite rebuilds the element from the image's properties, so attributes the image
 * does not hold are not written back.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace Telvinia.Data.RalroRix
{
    public class TextParserTIA : TextParserXMLBase<FieldImageTIA>
    {
        public TextParserTIA() : base(TEContentType.TIAV11) { }
        public override string FlashTag { get => "blink"; }

        protected override FieldType getFieldType(string type)
        {
            return exFieldType.exToFieldTypeMaster(type);
        }
        protected override string getXmlTagType(FieldType type)
        {
            return type.exToStringMaster();
        }

        /// <summary>
        /// ReadOuterXml moves the caller's reader past the whole field, so the attributes are read
        /// from a second reader over the copied fragment. Absent attributes fall back to ref -1,
        /// type INVALIDREF, an empty name and length -1.
        /// </summary>
        protected override void ImgRead(XmlTextReader r, DocumentIF doc)
        {
            var raw = r.ReadOuterXml();
            var settings = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment };
            var xmlFragment = System.Xml.XmlReader.Create(new StringReader(raw), settings);
            xmlFragment.Read();

            int index = xmlFragment.MoveToAttribute("ref") ? System.Xml.XmlConvert.ToInt32(xmlFragment.Value) : -1;
            FieldType type = xmlFragment.MoveToAttribute("type") ? getFieldType(xmlFragment.Value) : FieldType.INVALIDREF;
            string name = xmlFragment.MoveToAttribute("name") ? xmlFragment.Value : "";
            int length = xmlFragment.MoveToAttribute("length") ? System.Xml.XmlConvert.ToInt32(xmlFragment.Value) : -1;
            Font curfont = new Font("Courier New", DefaultFont.Size);
            var img = new FieldImageTIA(raw, type, name, length, index, curfont);

            // The field takes one column at the shared cursor, so the column is advanced to keep
            // the following text after it.
            doc.Insert(pos_, img);
            pos_.Column++;
        }
        protected override void ImgWrite(XmlWriter writer, FieldImageTIA img)
        {
            writer.WriteStartElement("field");
            writer.WriteAttributeString("ref", XmlConvert.ToString(img.RefIndex));
            writer.WriteAttributeString("type", img.Type.exToStringMaster());
            writer.WriteAttributeString("name", img.Name);
            if (img.hasLength) writer.WriteAttributeString("length", XmlConvert.ToString(img.VisLength));
            writer.WriteEndElement();
        }
        protected override void DocToRawHoook(DocumentIF doc, XmlTextWriter writer)
        {
            return;
        }
    }
}
