/*
 * Base text element for RTF output, holding child elements (usually one PlainText, or a picture in
 * subclasses) and a character format. Text and TextLength read only the first child and fall back
 * to empty or 0 when it is not plain text, which the picture splitting in the grid converter
 * relies on to measure runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Rtf
{
    // formatiertes Text-element; ermöglicht Anzeige von FieldImages (siehe TranslationsRtfTextNode)
    internal class TextNode : BodyElement
    {
        protected internal IEnumerable<BaseElement> _children;
        protected InlCharFormat _format;

        protected internal override void emit(StreamWriter w)
        {
            base.emit(w);
        }
        protected internal override IEnumerable<BaseElement> children
        {
            get { return _children; }
            protected set { _children = value; }
        }
        /// <summary>
        /// Every text node reports itself as enbraced unless a subclass overrides this.
        /// </summary>
        protected internal override bool isEnbraced
        {
            get { return true; }
        }
        protected internal override InlineFormat Format
        {
            get { return _format; }
            // A value that is not an InlCharFormat is stored as null.
            protected set { _format = value as InlCharFormat; }
        }
        protected internal override void createHeaderData(ManageSet mgs)
        {
        }

        internal int TextLength
        {
            get { return (this.children.FirstOrDefault() is PlainText ? (this.children.FirstOrDefault() as PlainText).text.Length : 0); }
        }
        internal string Text
        {
            get { return this.children.FirstOrDefault() is PlainText ? (this.children.FirstOrDefault() as PlainText).text : ""; }
        }

        internal TextNode()
        {
        }
        internal TextNode(string text)
            : this()
        {
            this.children = new PlainText[] { new PlainText(text) };
        }

        internal TextNode(params BaseElement[] chlds) : this()
        {
            this._children = new List<BaseElement>();
            (this._children as List<BaseElement>).AddRange(chlds);
        }
    }
}
