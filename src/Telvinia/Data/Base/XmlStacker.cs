/*
 * Builds an XROOT tree from the token list the sequencer produces. read walks the tokens with one
 * shared index and sends each to a handler that adds the new node to the tag on top of tagStack:
 * opening tags push and closing tags pop. Whitespace tokens are buffered in ws, and setWS attaches
 * them to the node handled before, split into the indentation before a node and the line breaks
 * after it. Tags can also get whitespace for their closing part. Tags named in purStringTags are
 * checked afterwards to hold only one text node, which takes over their inner whitespace.
 */
using Telvinia.Data.Base;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class XmlStacker
    {
        /// <summary>
        /// Names of tags that must hold only text; null turns the check off.
        /// </summary>
        private readonly List<string> purStringTags;
        public XmlStacker(List<string> purStringTags = null)
        {
            this.purStringTags = purStringTags;
        }
        public XROOT read(string fn, xSeqColl xsc)
        {
            // Clears the stack and the current-node state so one instance can read several
            // documents.
            reset();
            XROOT res = new XROOT(fn);
            // The root sits at the bottom, so top-level nodes become its children.
            tagStack.Push(res);
            CurrElem = res;
            int i = 0;
            // Each handler moves i past every token it consumes, so each pass handles one whole
            // token group.
            while (i < xsc.Count)
            {
                handle(xsc, ref i);
            }
            if (purStringTags != null)
            {
                res.ApplyRecurring(checkPureText);
            }
            // Only the root may remain; any tag still open makes the read fail with the
            // NullReferenceException that throw null raises.
            if (tagStack.Count != 1)
            {
                throw null;
            }

            // Makes the root current again and empties the buffer, so the last setWS gives the
            // root its closing whitespace from the pending pre only.
            rotate(res);
            ws = "";
            setWS();
            return res;
        }

        /// <summary>
        /// The top entry is the tag that new nodes are added to.
        /// </summary>
        private readonly Stack<XTag> tagStack = new Stack<XTag>();
        /// <summary>
        /// Holds the whitespace text still waiting to be attached.
        /// </summary>
        private string ws;
        /// <summary>
        /// Holds the part of earlier whitespace after its last line break, used as the
        /// before-whitespace of the next node.
        /// </summary>
        private string pre;

        private void reset()
        {
            tagStack.Clear();
            LastElem = null;
            CurrElem = null;
        }
        private XElm LastElem { get; set; }
        private XElm CurrElem { get; set; }
        private XTag CurrTag { get { return tagStack.Peek(); } }

        private void handleTagLeave(xSeqColl xsc, ref int i)
        {
            XSeq seq;
            // handle has already consumed the "</" token; next must come optional whitespace, the
            // open tag's name and then ">".
            seq = xsc[i++];
            setWS();
            if (seq.stat == XSeqTypEnum.wsInTagBef)
                seq = xsc[i++];
            if (seq.stat != XSeqTypEnum.Tag_Name)
                throw null;
            // A closing tag must match the innermost open tag, so </a> while <b> is open fails.
            if (seq.cont.Equals(CurrTag.FullName))
                seq = xsc[i++];
            else
                throw null;
            if (seq.stat != XSeqTypEnum.Tag_Clos || seq.cont != ">")
                throw null;
            // The closed tag becomes current again, so the next whitespace goes to its WSClosing.
            rotate(CurrTag);
            tagStack.Pop();
        }

        private void checkPureText(XTag xChecked)
        {
            if (!purStringTags.Contains(xChecked.Name))
                return;
            // A pure-text tag may have at most one child, and that child must be text.
            if (xChecked.ChildTagCount > 0 || xChecked.ChildElms.Any(p => p.isCom) || xChecked.ChildElms.Count > 1)
            {
                throw null;
            }
            if (xChecked.ChildElmCount < 1)
            {
                // An empty tag gets an empty text child, so element 0 can always be read as XTxt
                // below.
                xChecked.Add(new XTxt("") { ws = TagWSXml.EMPTY });
            }
            XTxt cont = (xChecked.getElm(0) as XTxt);
                // Moves whitespace inside the tag into the text: the opening tag's after-part is
                // put before the text's before-part, and the closing part's before-part is added
                // after the text's after-part. Both tag parts are left empty.
                if (xChecked.WSClosing != null)
                {
                    cont.ws.Bef = xChecked.ws.Aft + cont.ws.Bef;
                    xChecked.ws.Aft = "";
                    cont.ws.Aft = cont.ws.Aft + xChecked.WSClosing.Bef;
                    xChecked.WSClosing.Bef = "";
                }
        }

        private void handleTxtEnter(xSeqColl xsc, ref int i, XSeq opener)
        {
            setWS();
            // i already points past the txt token, so i - 1 is the opener itself.
            XTxt res = new XTxt(xsc[i - 1].cont);
            CurrTag.Add(res);
            rotate(res);
        }

        private void handleDTEnter(xSeqColl xsc, ref int i, XSeq opener)
        {
            setWS();
            XDT res = new XDT(null);
            CurrTag.Add(res);
            XSeq seq;
            // Runs until Com_Clos ends the doctype. A nested DOCTYPE_Open recurses and adds its
            // node to the same tag, a repeated DT_Cont replaces Txt, and whitespace and text
            // tokens are skipped.
            while (true)
            {
                seq = xsc[i++];
                switch (seq.stat)
                {
                    case XSeqTypEnum.DOCTYPE_Open:
                        handleDTEnter(xsc, ref i, seq);
                        continue;
                    case XSeqTypEnum.DT_Cont:
                        res.Txt = seq.cont;
                        continue;
                    case XSeqTypEnum.Com_Clos:
                        break;
                    case XSeqTypEnum.wsInTagBef:
                        continue;
                    case XSeqTypEnum.wsInTagAft:
                        continue;
                    case XSeqTypEnum.wsAftTag2:
                        continue;
                    case XSeqTypEnum.txt:
                        continue;
                    default:
                        throw null;
                }
                break;
            }
            rotate(res);
        }

        private void handleComEnter(xSeqColl xsc, ref int i, XSeq opener)
        {
            setWS();
            XCom res = new XCom(null);
            CurrTag.Add(res);
            XSeq seq;
            // Only content and the closing token are allowed; without Com_Cont, Txt stays null.
            while (true)
            {
                seq = xsc[i++];
                switch (seq.stat)
                {
                    case XSeqTypEnum.Com_Cont:
                        res.Txt = seq.cont;
                        continue;
                    case XSeqTypEnum.Com_Clos:
                        break;
                    default:
                        throw null;
                }
                break;
            }
            rotate(res);
        }

        private void handleTagEnter(xSeqColl xsc, ref int i, XSeq opener)
        {
            setWS();
            XTag res = new XTag((string)null) { isQm = opener.cont.Equals("<?") };
            CurrTag.Add(res);
            // The tag is pushed before its ending is known, so attributes and later children go to
            // it; self-closing forms are popped again below.
            tagStack.Push(res);
            XSeq seq;
            while (true)
            {
                seq = xsc[i++];
                switch (seq.stat)
                {
                    case XSeqTypEnum.Tag_Name:
                        res.Name = seq.cont;
                        continue;
                    case XSeqTypEnum.PropEqul:
                        continue;
                    case XSeqTypEnum.wsAftEqu:
                        continue;
                    case XSeqTypEnum.Propname:
                        res.Atts.Add(new XAtt(seq.cont, null));
                        continue;
                    case XSeqTypEnum.PropCont:
                        // The value goes to CurrAtt, which follows the attribute added by the
                        // preceding Propname.
                        res.CurrAtt.Value = seq.cont;
                        continue;
                    case XSeqTypEnum.Tag_Clos:
                        break;
                    case XSeqTypEnum.wsInTagBef:
                        continue;
                    case XSeqTypEnum.wsInTagAft:
                        continue;
                    default:
                        throw null;
                }
                break;
            }
            // Valid pairs: "<" with ">" leaves the tag open for children, while "<?" with "?>" and
            // "<" with "/>" close it at once. Every other pair throws.
            if (seq.cont == ">")
            {
                if (opener.cont.Equals("<?"))
                {
                    throw null;
                }
            }
            else if (seq.cont == "?>")
            {
                if (opener.cont.Equals("<?"))
                {
                    tagStack.Pop();
                }
                else
                {
                    throw null;
                }
            }
            else if (seq.cont == "/>")
            {
                if (opener.cont.Equals("<"))
                {
                    tagStack.Pop();
                }
                else
                {
                    throw null;
                }
            }
            else
                throw null;
            rotate(res);
        }
        private void handle(xSeqColl xsc, ref int i)
        {
            XSeq seq;
            seq = xsc[i++];
            switch (seq.stat)
            {
                // Whitespace inside a tag is consumed by the tag handlers, so meeting it here
                // throws.
                case XSeqTypEnum.NONE: throw null;
                case XSeqTypEnum.wsInTagBef: throw null;
                case XSeqTypEnum.wsInTagAft: throw null;
                case XSeqTypEnum.wsAftTag2:
                    {
                        // The whitespace is only buffered here and attached when the next handler
                        // calls setWS; a second whitespace token before that replaces it.
                        ws = seq.cont;
                        return;
                    }
                case XSeqTypEnum.txt:
                    {
                        handleTxtEnter(xsc, ref i, seq);
                        return;
                    }
                case XSeqTypEnum.DOCTYPE_Open:
                    {
                        handleDTEnter(xsc, ref i, seq);
                        return;
                    }
                case XSeqTypEnum.Com_Open:
                    {
                        handleComEnter(xsc, ref i, seq);
                        return;
                    }
                case XSeqTypEnum.Tag_Open:
                    {
                        if (seq.cont.Equals("<?"))
                        {
                            handleTagEnter(xsc, ref i, seq); return;
                        }
                        else if (seq.cont.Equals("<"))
                        {
                            handleTagEnter(xsc, ref i, seq); return;
                        }
                        else if (seq.cont.Equals("</"))
                        {
                            handleTagLeave(xsc, ref i); return;
                        }
                        else
                        {
                            throw null;
                        }
                    }
                default: throw null;
            }
        }
        private void rotate(XElm newelem)
        {
            // LastElem keeps the node that was current before.
            LastElem = CurrElem;
            CurrElem = newelem;
        }
        private void setWS(TagWSXml ws)
        {
            // A node's first whitespace becomes its ws, a tag's second becomes WSClosing, and any
            // further call throws.
            if (CurrElem.ws == null)
                CurrElem.ws = ws;
            else if (CurrElem.isTag && (CurrElem as XTag).WSClosing == null)
                (CurrElem as XTag).WSClosing = ws;
            else
                throw null;
        }

        private void setWS()
        {
            // E.g. ws "\r\n\t\t" splits into "" and "\t\t", so trail is "\t\t". ws without a line
            // break is kept whole as trail.
            var trail = ws.Split(new[] { "\r\n" }, StringSplitOptions.None).LastOrDefault() ?? "";
            if (ws.Contains("\r\n"))
            {
                // The lead keeps everything up to and including the last line break, here "\r\n",
                // as the current node's after-part.
                var lead = ws.Substring(0, ws.Length - trail.Length);
                setWS(new TagWSXml(pre ?? "", lead));
            }
            else
                setWS(new TagWSXml(pre ?? "", ""));
            ws = "";
            // The trailing indentation is kept as the before-part of the next node.
            pre = trail;
        }
    }
}
