/*
 * Placeholder for an element that could not be interpreted. It has type Unknown, an empty handle
 * and handle type, length -1, and its raw text as the only description entry.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telvinia.Data.Base {
    [Serializable]
    public class FieldImageWCFUnrecognized : FieldImageWCFBase { // Unrecognized Element <????></????> //definition of input and output fields
        public FieldImageWCFUnrecognized(string raw, Font f) : base(FieldType.Unknown, raw, f, "", -1, "") { }
        public override FieldImageIF Clone() => new FieldImageWCFUnrecognized(Raw, Font);
        public override List<(string, string)> Description => ExIenumerable.exToList(("Data", Raw));
        /// <summary>
        /// Always false, whatever the field type.
        /// </summary>
        public override bool IsRecognized => false;
    }
}
