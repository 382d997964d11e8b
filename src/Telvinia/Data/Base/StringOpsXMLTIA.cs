/*
 * XML string operations for the TIAV11 and WinCCFlex content types. Each is a singleton that hands
 * StringOpsXMLBase its format set, its tag mappings and the markers that start and end a field.
 * Only the TIA variant supplies a node comparer.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Compares nodes by their OuterXml after normalizing. In each group, a quoted name of any
    /// later member is replaced by the group's first, using the enum names, so attributes
    /// "Textliste" and "textlist" compare equal.
    /// </summary>
    public class BelnerenNodeTIA : BelnerenAbsInvertibleCls<XmlNode>
    {
        private readonly List<List<FieldType>> identicals;

        public BelnerenNodeTIA(List<List<FieldType>> identicals) : base(true)
        {
            this.identicals = identicals;
        }

        public override int belneren(XmlNode x, XmlNode y)
        {
            // string.Compare is culture-sensitive; a result of 0 means the normalized texts are
            // equal.
            return string.Compare(Normalize(x.OuterXml), Normalize(y.OuterXml));
        }

        private string Normalize(string s)
        {
            if (identicals == null)
                return s;
            foreach (var group in identicals)
                foreach (var t in group.Skip(1))
                    s = s.Replace("\"" + t + "\"", "\"" + group[0] + "\"");
            return s;
        }
    }

    public class StringOpsXMLTIA : StringOpsXMLBase
    {
        private StringOpsXMLTIA() : base(fmtTIA)
        {
        }

        override public TEContentType CT => TEContentType.TIAV11;

        public override List<(string, string)> MappingToTELVINIA => TIAToTELVINIA.Mapping;
        public override List<(string, string)> MappingToEmpty => TIAToEmpty.Mapping;

        public static readonly StringOpsXMLTIA I = new StringOpsXMLTIA();

        /// <summary>
        /// A new comparer is built on every read of this property.
        /// </summary>
        public override IEqualityComparer<XmlNode> NodeComparer => new BelnerenNodeTIA(
            new List<List<FieldType>>
            {
                new List<FieldType> { FieldType.textlist, FieldType.Textlist, FieldType.Textliste }
            });
        /// <summary>
        /// In TIA content a field starts at "&lt;field" and ends at "/&gt;", while WinCCFlex below
        /// uses "&lt;field type=" and "&lt;/field&gt;".
        /// </summary>
        protected override string fldIndStart => @"<field";
        protected override string fldIndStop => @"/>";
    }

    public class StringOpsXMLWCF : StringOpsXMLBase
    {
        public static readonly StringOpsXMLWCF I = new StringOpsXMLWCF();

        private StringOpsXMLWCF() : base(fmtWCF)
        {
        }

        public override TEContentType CT => TEContentType.WinCCFlex;

        public override List<(string, string)> MappingToTELVINIA => WCFToTELVINIA.Mapping;
        public override List<(string, string)> MappingToEmpty => WCFToEmpty.Mapping;

        protected override string fldIndStart => @"<field type=";
        protected override string fldIndStop => @"</field>";

        public override IEqualityComparer<XmlNode> NodeComparer => null;
    }
}
