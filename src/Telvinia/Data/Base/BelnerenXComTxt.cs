/*
 * Orders XComTxt values through the shared ASC instance. The comparison checks type first, then
 * text, then whitespace, by handing these three key comparers to belnerenPrp.
 */
using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class BelnerenXComTxt : BelnerenAbsInvertibleCls<XComTxt>
    {
        private BelnerenXComTxt() : base(true)
        {
        }
        private int belnerenTyp(XComTxt x, XComTxt y)
        {
            return BelnerenXMLTypEnum.I.Compare(x.Typ, y.Typ);
        }
        private int belnerenTxt(XComTxt x, XComTxt y)
        {
            return BelnerenStr.A.Compare(x.Txt, y.Txt);
        }
        private int belnerenWS(XComTxt x, XComTxt y)
        {
            return BelnerenXWS.ASC.Compare(x.ws, y.ws);
        }

        public override int belneren(XComTxt x, XComTxt y)
        {
            // The list order sets key priority, so Typ is compared first.
            return this.belnerenPrp(new List<System.Func<XComTxt, XComTxt, int>> { belnerenTyp , belnerenTxt , belnerenWS }, x, y);
        }

        /// <summary>
        /// The constructor is private, so this field is the only instance.
        /// </summary>
        public static BelnerenXComTxt ASC = new BelnerenXComTxt();

    }
}
