using Telvinia.Data.Base;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class XmlStacker
    {
        private readonly List<string> purStringTags;
        public XmlStacker(List<string> purStringTags = null)
        {
            this.purStringTags = purStringTags;
        }
        public XROOT read(string fn, xSeqColl xsc)
        {
            reset();
            XROOT res = new XROOT(fn);
            ts.Push(res);
            CurrElem = res;
            int i = 0;
            while (i < xsc.Count)
            {
                handle(xsc, ref i);
            }
            if (purStringTags != null)
            {
                res.ApplyRecurring(checkPureText);
            }
            if (ts.Count != 1)
            {
                throw null;
            }

            rotate(res);
            ws = "";
            setWS();
            return res;
        }

        private readonly Stack<XTag> ts = new Stack<XTag>();
        private string ws;
        private string pre;

        private void reset()
        {
            ts.Clear();
            LastElem = null;
            CurrElem = null;
        }
        private XElm LastElem { get; set; }
        private XElm CurrElem { get; set; }
        private XTag CurrTag { get { return ts.Peek(); } }

        private void handleTagLeave(xSeqColl xsc, ref int i)
        {
            XSeq xx;
            xx = xsc[i++];
            setWS();
            if (xx.stat == XSeqTypEnum.wsInTagBef)
                xx = xsc[i++];
            if (xx.stat != XSeqTypEnum.Tag_Name)
                throw null;
            if (xx.cont.Equals(CurrTag.FullName))
                xx = xsc[i++];
            else
                throw null;
            if (xx.stat != XSeqTypEnum.Tag_Clos || xx.cont != ">")
                throw null;
            rotate(CurrTag);
            ts.Pop();
        }

        private void checkPureText(XTag xChecked)
        {
            if (!purStringTags.Contains(xChecked.Name))
                return;
            if (xChecked.ChildTagCount > 0 || xChecked.ChildElms.Any(p => p.isCom) || xChecked.ChildElms.Count > 1)
            {
                throw null;
            }
            if (xChecked.ChildElmCount < 1)
            {
                xChecked.Add(new XTxt("") { ws = TagWSXml.EMPTY });
            }
            XTxt cont = (xChecked.getElm(0) as XTxt);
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
            XTxt res = new XTxt(xsc[i - 1].cont);
            CurrTag.Add(res);
            rotate(res);
        }

        private void handleDTEnter(xSeqColl xsc, ref int i, XSeq opener)
        {
            setWS();
            XDT res = new XDT(null);
            CurrTag.Add(res);
            XSeq xx;
            while (true)
            {
                xx = xsc[i++];
                switch (xx.stat)
                {
                    case XSeqTypEnum.DOCTYPE_Open:
                        handleDTEnter(xsc, ref i, xx);
                        continue;
                    case XSeqTypEnum.DT_Cont:
                        res.Txt = xx.cont;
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
            XSeq xx;
            while (true)
            {
                xx = xsc[i++];
                switch (xx.stat)
                {
                    case XSeqTypEnum.Com_Cont:
                        res.Txt = xx.cont;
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
            ts.Push(res);
            XSeq xx;
            while (true)
            {
                xx = xsc[i++];
                switch (xx.stat)
                {
                    case XSeqTypEnum.Tag_Name:
                        res.Name = xx.cont;
                        continue;
                    case XSeqTypEnum.PropEqul:
                        continue;
                    case XSeqTypEnum.wsAftEqu:
                        continue;
                    case XSeqTypEnum.Propname:
                        res.Atts.Add(new XAtt(xx.cont, null));
                        continue;
                    case XSeqTypEnum.PropCont:
                        res.CurrAtt.Value = xx.cont;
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
            if (xx.cont == ">")
            {
                if (opener.cont.Equals("<?"))
                {
                    throw null;
                }
            }
            else if (xx.cont == "?>")
            {
                if (opener.cont.Equals("<?"))
                {
                    ts.Pop();
                }
                else
                {
                    throw null;
                }
            }
            else if (xx.cont == "/>")
            {
                if (opener.cont.Equals("<"))
                {
                    ts.Pop();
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
            XSeq xx;
            xx = xsc[i++];
            switch (xx.stat)
            {
                case XSeqTypEnum.NONE: throw null;
                case XSeqTypEnum.wsInTagBef: throw null;
                case XSeqTypEnum.wsInTagAft: throw null;
                case XSeqTypEnum.wsAftTag2:
                    {
                        ws = xx.cont;
                        return;
                    }
                case XSeqTypEnum.txt:
                    {
                        handleTxtEnter(xsc, ref i, xx);
                        return;
                    }
                case XSeqTypEnum.DOCTYPE_Open:
                    {
                        handleDTEnter(xsc, ref i, xx);
                        return;
                    }
                case XSeqTypEnum.Com_Open:
                    {
                        handleComEnter(xsc, ref i, xx);
                        return;
                    }
                case XSeqTypEnum.Tag_Open:
                    {
                        if (xx.cont.Equals("<?"))
                        {
                            handleTagEnter(xsc, ref i, xx); return;
                        }
                        else if (xx.cont.Equals("<"))
                        {
                            handleTagEnter(xsc, ref i, xx); return;
                        }
                        else if (xx.cont.Equals("</"))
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
            LastElem = CurrElem;
            CurrElem = newelem;
        }
        private void setWS(TagWSXml ws)
        {
            if (CurrElem.ws == null)
                CurrElem.ws = ws;
            else if (CurrElem.isTag && (CurrElem as XTag).WSClosing == null)
                (CurrElem as XTag).WSClosing = ws;
            else
                throw null;
        }

        private void setWS()
        {
            var trail = ws.Split(new[] { "\r\n" }, StringSplitOptions.None).LastOrDefault() ?? "";
            if (ws.Contains("\r\n"))
            {
                var lead = ws.Substring(0, ws.Length - trail.Length);
                setWS(new TagWSXml(pre ?? "", lead));
            }
            else
                setWS(new TagWSXml(pre ?? "", ""));
            ws = "";
            pre = trail;
        }
    }
}
