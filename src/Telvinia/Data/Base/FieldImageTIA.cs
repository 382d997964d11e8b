/*
 * Describes a TIA input or output field. The base keeps the raw text, field type, length and font,
 * and this class adds a name and a reference index that appear in its description list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telvinia.Data.Base {
    [Serializable]
    public class FieldImageTIA : FieldImageBaseTiaWCF { //definition of input and output fields
        public string Name { get; }
        public int RefIndex { get; }

        public FieldImageTIA(string raw/*: source code*/, FieldType t, string name, int l, int refindex, Font f) : base(raw/*: source code*/, t, l, f) {
            Name = name;
            RefIndex = refindex;
        }

        public override List<(string, string)> Description => new List<(string paramname, string value)> { (Type.exToStringMaster(), Name), ("Length", VisLength.ToString()), ("Ref", RefIndex.ToString()) };
        /// <summary>
        /// Both enum members, unknown and Unknown, count as unrecognized, and any other field type
        /// counts as recognized.
        /// </summary>
        public override bool IsRecognized => Type != FieldType.unknown && Type != FieldType.Unknown;
        public override FieldImageIF Clone() => new FieldImageTIA(Raw, Type, Name, VisLength, RefIndex, Font);
    }
}
