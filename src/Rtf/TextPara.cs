/*
 * Paragraph of text nodes with a paragraph format and a character format, both written before its
 * content. The constructor starts with a plain char format, and createHeaderData or the setters
 * let subclasses replace either format.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Rtf
{
    internal class TextPara : ParaGraph
    {
        List<TextNode> _children;
        protected InlCharFormat _charFormat;

        internal TextPara(params TextNode[] nodes)
        {
            this._children = new List<TextNode>(nodes);
            _charFormat = new InlCharFormat();
            _charFormat.usePlain = true;
        }
        internal TextPara(string text)
            : this(
                new TextNode[] { new TextNode(text) }
                )
        {
        }

        /// <summary>
        /// The par flag defaults to true, and its attributes tie it to the "par" tag.
        /// </summary>
        [DefaultValue(true)]
        [TermTag]  
        [DefaultTag("par")]
        internal bool par { get; set; }

        protected override void emitFormat(StreamWriter w)
        {
            // The paragraph format is written first, then the character format when one is set.
            base.emitFormat(w);
            if (_charFormat != null)
                _charFormat.emit(w);
        }

        protected internal override InlineFormat Format
        {
            get { return _paraFormat; }
            protected set { _paraFormat = value as InlTextParaFormat; }
        }
        protected internal override IEnumerable<BaseElement> children
        {
            get { return _children.Cast<BaseElement>(); }
            protected set
            {
                // Every assigned child must be a TextNode, since Cast throws InvalidCastException
                // otherwise, and the sequence is copied into a list at once.
                this._children = value.Cast<TextNode>().ToList();
            }
        }


        protected internal override void createHeaderData(ManageSet mgs)
        {
            base.createHeaderData(mgs);
        }

        protected internal void setParaFormat(InlTextParaFormat itpf)
        {
            this._paraFormat = itpf;
        }
        protected internal void setCharFormat(InlCharFormat itpf)
        {
            this._charFormat = itpf;
        }
        protected internal InlCharFormat getCharFormat()
        {
            return this._charFormat;
        }
        protected InlTextParaFormat _paraFormat = new InlTextParaFormat();

    }
}
