/*
 * Text-list field image of type Textlist, which adds the handle of its list tag to the base's
 * handle and handle type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Telvinia.Data.Base {
    [Serializable]
    public class FieldImageWCFTL : FieldImageWCFBase { //definition of input and output fields
        public FieldImageWCFTL(string raw, Font f, string handle, int length, string listtaghandle, string handletype)
            : base(FieldType.Textlist, raw, f, handle, length, handletype) {
            ListTagHandle = listtaghandle;
        }
        /// <summary>
        /// The copy gets its own clone of the Font instead of reusing this one.
        /// </summary>
        public override FieldImageIF Clone() => new FieldImageWCFTL(Raw, (Font)Font.Clone(), Handle, VisLength, ListTagHandle, HandleType);
        /// <summary>
        /// Handles are backslash-separated paths, and only the last segment is shown, e.g. a handle
        /// A\B\Motor shows as Motor.
        /// </summary>
        public override List<(string, string)> Description => new List<(string paramname, string value)> { ("Tag", Handle.Split('\\').Last()), ("List Tag", ListTagHandle.Split('\\').Last()), ("Length", VisLength.ToString()) };

        protected string ListTagHandle { get; }
    }
}
