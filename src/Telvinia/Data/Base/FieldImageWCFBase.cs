/*
 * Shared base for WinCC flexible field images. It passes the type, raw text, length and font to
 * the base and keeps the tag handle and handle type for subclasses' clones and descriptions.
 */
using System;
using System.Drawing;

namespace Telvinia.Data.Base {
    [Serializable]
    public abstract class FieldImageWCFBase : FieldImageBaseTiaWCF { //definition of input and output fields
        protected FieldImageWCFBase(FieldType t, string raw, Font f, string handle, int length, string handletype) : base(raw, t, length, f) {
            Handle = handle;
            HandleType = handletype;
        }
        public static readonly FieldImageWCFBase Empty = new FieldImageWCFUnrecognized("", new Font("Courier New",10));
        protected string Handle { get; }
        protected string HandleType { get; }
    }
}
