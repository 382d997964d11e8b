/*
 * Variable-type field image for a WinCC flexible tag. On top of the base's handle and length it
 * adds a data type, a number of decimal places, a control tag and a format pattern.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Telvinia.Data.Base {
    [Serializable]
    public class FieldImageWCFTag : FieldImageWCFBase { //definition of input and output fields
        public FieldImageWCFTag(string raw, Font f, string handle, int length, int dec, string datatype,
            string handletype, string controltag, string fmtpattern)
            : base(FieldType.Variable, raw, f, handle, length, handletype) {
            FormatPattern = fmtpattern;
            ControlTag = controltag;
            DataType = datatype;
            DecimalPlaces = dec;
        }
        public string ControlTag { get; }
        public string FormatPattern { get; }
        /// <summary>
        /// Passes each stored value back in constructor order and clones the Font, so the copy has
        /// its own font object.
        /// </summary>
        public override FieldImageIF Clone() => new FieldImageWCFTag(Raw, (Font)Font.Clone(), Handle, VisLength, DecimalPlaces, DataType, HandleType, ControlTag, FormatPattern);
        /// <summary>
        /// Only the last backslash segment of the handle is shown; ControlTag and FormatPattern are
        /// not part of the description.
        /// </summary>
        public override List<(string, string)> Description => new List<(string paramname, string value)> { ("Tag", Handle.Split('\\').Last()), ("Data Type", DataType), ("Length", VisLength.ToString()), ("Dec. Places", DecimalPlaces.ToString()) };

        protected string DataType { get; }
        protected int DecimalPlaces { get; }
    }
}
