/*
 * Writes an XML tree to a CharSinkIF, passing sub with every write, and leaves the whitespace
 * around elements to subclasses. WriteDoc walks the children of the root, and WriteTagRec recurses
 * depth-first. Open pushes a TokenXML, hands it closeElmCurrent as a callback and writes the
 * opening part. The token is disposed when its using block ends, so children are written between
 * the opening and closing of their element. The token stack mirrors the current nesting, and the
 * current-element properties read its top.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public abstract class XmlWriterAbs
    {
        protected abstract TagWSXml getwsComTxt(XComTxt com);
        protected abstract TagWSXml getws1(XTag tag);
        protected abstract TagWSXml getws2(XTag tag);

        /// <summary>
        /// On an empty stack Peek throws InvalidOperationException. TagCurrent is null when the top
        /// element is not an XTag.
        /// </summary>
        public XTag TagCurrent { get { return TokenCurrent.elm as XTag; } }
        public XElm ElmCurrent { get { return TokenCurrent.elm; } }
        public TagWSXml ws1Curr { get { return TokenCurrent.ws1; } }
        public TagWSXml ws2Curr { get { return TokenCurrent.ws2; } }

        private readonly Stack<TokenXML> Tokens = new Stack<TokenXML>();
        public int TokenCount { get { return Tokens.Count; } }
        public TokenXML PopToken()
        {
            return Tokens.Pop();
        }
        public TokenXML TokenCurrent { get { return Tokens.Peek(); } }

        protected CharSinkIF sw { get; private set; }
        public XMLConf conf { get; private set; }
        public string sub { get; private set; }
        public XmlWriterAbs(CharSinkIF sw, string sub, XMLConf conf)
        {
            this.sub = sub;
            this.conf = conf;
            this.sw = sw;
        }
        protected void WriteTagRec(XTag tag)
        {
            List<XElm> childs = tag.ChildElms;
            // getws1 and getws2 are evaluated before Open pushes the token of this tag, so a
            // subclass sees the stack depth of the parent.
            using (this.Open(tag, getws1(tag), getws2(tag)))
            {
                for (int i = 0; i < childs.Count; i++)
                {
                    if (childs[i].isTag)
                    {
                        this.WriteTagRec(childs[i] as XTag);
                    }
                    else
                    {
                        this.WriteComTxt(childs[i] as XComTxt);
                    }
                }
            }
        }
        protected void WriteComTxt(XComTxt com)
        {
            using (this.Open(com, this.getwsComTxt(com), TagWSXml.EMPTY))
            { }
        }
        /// <summary>
        /// The root itself is not written, and a child that is neither a tag nor an XComTxt is
        /// skipped.
        /// </summary>
        public void WriteDoc(XROOT root)
        {
            List<XElm> childs = root.ChildElms;
            for (int i = 0; i < childs.Count; i++)
            {
                if (childs[i].isTag)
                    this.WriteTagRec(childs[i] as XTag);
                else if (childs[i] is XComTxt com)
                    this.WriteComTxt(com);
            }
        }
        /// <summary>
        /// Tells whether a tag gets separate opening and closing parts. ForceClosed rules this out;
        /// otherwise PreferDoubledTags allows it for every tag, and without that flag only a tag
        /// that is not empty gets both parts.
        /// </summary>
        public bool doOpen(XTag tag)
        {
            return !tag.ForceClosed && (this.conf.PreferDoubledTags || !tag.isEmpty);
        }
        protected TokenXML Open(XElm tag, TagWSXml ws1a, TagWSXml ws2)
        {
            this.Tokens.Push(new TokenXML(() => { this.closeElmCurrent(); }, tag, ws1a, ws2));
            this.openElmCurrent();
            return this.Tokens.Peek();
        }
        protected void openElmCurrent()
        {
            sw.Write(ws1Curr.Bef, sub);
            sw.Write(ElmCurrent.OpenStart, sub);
            if (ElmCurrent.isTag)
                writeAtts(ElmCurrent as XTag);
            else
                writeCont(ElmCurrent as XComTxt);
            sw.Write(ElmCurrent.getOpenEnd(ElmCurrent.isTag && doOpen(TagCurrent)), sub);
            sw.Write(ws1Curr.Aft, sub);
        }
        protected void closeElmCurrent()
        {
            if (ElmCurrent.isTag && doOpen(TagCurrent))
            {
                sw.Write(ws2Curr?.Bef ?? "", sub);
                sw.Write(TagCurrent.Clos, sub);
                sw.Write(ws2Curr?.Aft, sub);
            }
            // The token is popped even when nothing is written, so the stack depth stays equal to
            // the nesting.
            PopToken();
        }

        protected void writeCont(XComTxt t)
        {
            // A text is escaped for element content, with null read as empty; a non-text XComTxt
            // is written as stored.
            var cont = t.isTxt ? this.conf.EscaperXMLCont.Vers(t.Txt ?? "") : t.Txt;
            sw.Write(cont, sub);
        }

        protected void writeAtts(XTag t)
        {
            for (int i = 0; i < t.AttCount; i++)
            {
                this.writeAtt(t.getAtt(i));
            }
        }

        protected void writeAtt(XAtt att)
        {
            // A null value writes only a space and the name. Otherwise the output is a space, the
            // name, an equals sign and the value escaped for attributes, in double quotes.
            if (att.Value == null)
                sw.Write(" " + att.Name, sub);
            else
            {
                var cont = this.conf.EscaperXMLProp.Vers(att.Value);
                sw.Write(string.Format(" {0}=\"{1}\"", att.Name, cont), sub);
            }
        }
    }
}
