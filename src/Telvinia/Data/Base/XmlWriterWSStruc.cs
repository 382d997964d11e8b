/*
 * Lays out XML with newlines and indentation chosen per tag name. needsNL looks up the full name
 * of a tag in the map given to the constructor; if the name is absent it falls back to the
 * default, or to noNewLines when the default is undefined. The four needs methods turn that mode
 * into indent and newline flags for the opening and closing parts. An indent is the template
 * repeated once per token the base class has on its stack, and each length is cached.
 */
using System.Text;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class XmlWriterWSStruc : XmlWriterAbs
    {
        public XmlWriterWSStruc(CharSinkIF sw, string sub, XMLConf conf, SortedDictionary<string, XMLNewLineEnum> nls,
             XMLNewLineEnum defNL = XMLNewLineEnum.undefined,
            bool comNL = true) : base(sw, sub, conf)
        {
            this.ComNL = comNL;
            this.TagDefNL = defNL;
            this.nameToNL = nls;
            this.indentTemplate = this.conf.ws ?? "\t";
        }


        public XMLNewLineEnum TagDefNL { get; private set; }
        public bool ComNL { get; private set; }
        private readonly SortedDictionary<string, XMLNewLineEnum> nameToNL;
        private readonly SortedDictionary<int, string> indexToIndent = new SortedDictionary<int, string>();



        protected override TagWSXml getwsComTxt(XComTxt com)
        {
            // Texts get no indent and no newline. Comments get the current indent and, when ComNL
            // is set, a trailing CRLF.
            return new TagWSXml(com.isTxt ? "" : Indent, ComNL && com.isCom ? "\r\n" : "");
        }

        protected override TagWSXml getws1(XTag tag)
        {
            // Both whitespace pairs are computed before the base class pushes the token of this
            // tag. For a top-level tag, TokenCount is 0 and IndentNext is BuildIndent(0), which is
            // empty; for a child of that tag it is one template.
            string ind = needsIndent1(tag) ? IndentNext : "";
            string nl = needsNL1(tag) ? "\r\n" : "";
            return new TagWSXml(ind, nl);
        }
        protected override TagWSXml getws2(XTag tag)
        {
            string ind = needsIndent2(tag) ? IndentNext : "";
            string nl = needsNL2(tag) ? "\r\n" : "";
            return new TagWSXml(ind, nl);
        }
        private bool needsIndent1(XTag tag)
        {
            switch (needsNL(tag))
            {
                case XMLNewLineEnum.noNewLines:
                    return false;
                case XMLNewLineEnum.outerOnly:
                    return true;
                case XMLNewLineEnum.outerAndInner:
                    return true;
                // Any other mode, such as undefined stored explicitly in the map, throws a
                // NullReferenceException.
                default: throw null;
            }
        }
        private bool needsIndent2(XTag tag)
        {
            switch (needsNL(tag))
            {
                case XMLNewLineEnum.noNewLines:
                    return false;
                case XMLNewLineEnum.outerOnly:
                    return false;
                case XMLNewLineEnum.outerAndInner:
                    return true;
                default: throw null;
            }
        }
        /// <summary>
        /// Under outerOnly, the line ends after the opening part only when the tag is
        /// self-contained. For an open tag, needsNL2 ends the line after the closing part instead,
        /// giving indent, opening tag, content, closing tag, CRLF.
        /// </summary>
        private bool needsNL1(XTag tag)
        {
            switch (needsNL(tag))
            {
                case XMLNewLineEnum.noNewLines:
                    return false;
                case XMLNewLineEnum.outerOnly:
                    return !doOpen(tag);
                case XMLNewLineEnum.outerAndInner:
                    return true;
                default: throw null;
            }
        }
        private bool needsNL2(XTag tag)
        {
            switch (needsNL(tag))
            {
                case XMLNewLineEnum.noNewLines:
                    return false;
                case XMLNewLineEnum.outerOnly:
                    return doOpen(tag);
                case XMLNewLineEnum.outerAndInner:
                    return true;
                default: throw null;
            }
        }

        private XMLNewLineEnum needsNL(XTag tag)
        {
            if (!nameToNL.ContainsKey(tag.FullName))
            {
                return TagDefNL == XMLNewLineEnum.undefined ? XMLNewLineEnum.noNewLines : TagDefNL;
            }
            else
            {
                return nameToNL[tag.FullName];
            }
        }

        public string indentTemplate { get; private set; }

        public string IndentNext
        {
            get
            {
                return BuildIndent(IndentIndex + 1);
            }
        }
        public string Indent
        {
            get
            {
                return BuildIndent(IndentIndex);
            }
        }
        public string BuildIndent(int c)
        {
            // With a tab template, c of 2 gives two tabs, stored under key 2; a c of 0 or less
            // gives an empty string.
            if (!this.indexToIndent.ContainsKey(c))
            {
                StringBuilder sw2 = new StringBuilder();
                for (int i = 0; i < c; i++)
                {
                    sw2.Append(this.indentTemplate);
                }
                this.indexToIndent.Add(c, sw2.ToString());
            }
            return this.indexToIndent[c];
        }
        public int IndentIndex
        {
            get
            {
                // The minus one applies because, within an element, its own token is already on
                // the stack; while no token is pushed the value is -1.
                return this.TokenCount - 1;
            }
        }
    }
}
