/*
 * Extension methods that turn an ApplicationType into several text forms and turn text back into
 * the enum. ToNameShort and toNameFull give display names, toAppKey gives the stored key and
 * toAppVisual gives a UI label. toNameFull handles only the WinCC variants itself and passes
 * everything else to ToNameShort, which in turn uses toAppKey for several members. A value with no
 * case in a method reaches throw null, so callers must pass only mapped members.
 */
using System;
using Telvinia.Component;
namespace Telvinia.Data.Base
{
    public static class ExApplicationType
    {
        /// <summary>
        /// ProTool, InTouch, IntouchXML, IxdalinXML, EPlanNeu and the WinCC 7/TL/VF types reuse
        /// toAppKey, so WinCC7 yields "WinCC". Both WinCCFlex types collapse to "WinCCFlexible".
        /// NULL has no case here.
        /// </summary>
        public static string ToNameShort(this ApplicationType at)
        {
            switch (at)
            {
                case ApplicationType.ProTool:
                case ApplicationType.InTouch:
                case ApplicationType.IntouchXML:
                case ApplicationType.IxdalinXML:
                case ApplicationType.EPlanNeu: return at.toAppKey();
                case ApplicationType.SimpleXLS: return "SimpleXLS";
                case ApplicationType.WinCC7: return at.toAppKey();
                case ApplicationType.WinCCFlex2004:
                case ApplicationType.WinCCFlex2005: return "WinCCFlexible";
                case ApplicationType.WinCCTL: return at.toAppKey();
                case ApplicationType.WinCCVF: return at.toAppKey();
                case ApplicationType.TIA: return "TIA Portal";
                case ApplicationType.PostGreSQL: return "PostGreSQL";
                case ApplicationType.BSH_Xml:
                case ApplicationType.BSHXLS: return "BSH";
                case ApplicationType.EPlan5: return "EPlan 5";
                case ApplicationType.FacTalk: return "Factory Talk";
                case ApplicationType.LText_Xml: return "LanguageTexts";
            }
            // NULL and any unlisted member end up here; throwing null raises a
            // NullReferenceException.
            throw null;
        }


        /// <summary>
        /// Adds version detail for the WinCC types, e.g. WinCCFlex2005 gives "WinCC Flexible 2005".
        /// Other types, such as TIA, fall through to ToNameShort and give "TIA Portal".
        /// </summary>
        public static string toNameFull(this ApplicationType at)
        {
            switch (at)
            {
                case ApplicationType.WinCC7: return "WinCC 7.0";
                case ApplicationType.WinCCFlex2004: return "WinCC Flexible 2004";
                case ApplicationType.WinCCFlex2005: return "WinCC Flexible 2005";
                case ApplicationType.WinCCTL: return "WinCC 6.x Text Library";
                case ApplicationType.WinCCVF: return "WinCC 6.x Dialog Texts";

            }
            return at.ToNameShort();
        }


        /// <summary>
        /// NULL maps to a null key, and TIA uses "TIAV11", which toAppType maps back. Several
        /// members share one key: WinCC7, WinCCTL and WinCCVF all give "WinCC", so the key alone
        /// cannot restore the exact member. EPlan5 and BSHXLS have no case and throw.
        /// </summary>
        public static string toAppKey(this ApplicationType at)
        {
            switch (at)
            {
                case ApplicationType.NULL: return null;
                case ApplicationType.TIA: return "TIAV11";
                case ApplicationType.FacTalk: return "FacTalk";
                case ApplicationType.ProTool: return "ProTool";
                case ApplicationType.InTouch: return "InTouch";
                case ApplicationType.WinCC7:
                case ApplicationType.WinCCTL:
                case ApplicationType.WinCCVF: return "WinCC";
                case ApplicationType.WinCCFlex2004:
                case ApplicationType.WinCCFlex2005: return "WinCCFlexible_2005";
                case ApplicationType.LText_Xml: return "TELVINIA_TE";
                case ApplicationType.BSH_Xml: return "BSH_XML";
                case ApplicationType.IxdalinXML: return "IxdalinXML";
                case ApplicationType.PostGreSQL: return "PostGreSQL";
                case ApplicationType.SimpleXLS: return "SimpleXLS";
                case ApplicationType.IntouchXML: return "IntouchXML";
                case ApplicationType.EPlanNeu: return "EPlanNeu";
                default: throw null;
            }
        }
        /// <summary>
        /// Covers the same members as toAppKey but returns spaced labels such as "Ixdalin XML" and
        /// "EPLAN".
        /// </summary>
        public static string toAppVisual(this ApplicationType at)
        {
            switch (at)
            {
                case ApplicationType.NULL: return null;
                case ApplicationType.TIA: return "TIA Portal";
                case ApplicationType.FacTalk: return "Factory Talk";
                case ApplicationType.ProTool: return "ProTool";
                case ApplicationType.InTouch: return "InTouch";
                case ApplicationType.WinCC7:
                case ApplicationType.WinCCTL:
                case ApplicationType.WinCCVF: return "WinCC";
                case ApplicationType.WinCCFlex2004:
                case ApplicationType.WinCCFlex2005: return "WinCC Flexible";
                case ApplicationType.LText_Xml: return "TELVINIA_TE";
                case ApplicationType.BSH_Xml: return "BSH_XML";
                case ApplicationType.IxdalinXML: return "Ixdalin XML";
                case ApplicationType.PostGreSQL: return "PostGreSQL";
                case ApplicationType.SimpleXLS: return "TELVINIA Simple XLS";
                case ApplicationType.IntouchXML: return "Intouch XML";
                case ApplicationType.EPlanNeu: return "EPLAN";
                default: throw null;
            }
        }
        /// <summary>
        /// "TIAV11" is checked first because toAppKey produces it for TIA and it is not a member
        /// name; every other string goes to ExEnum.toEnum.
        /// </summary>
        public static ApplicationType toAppType(this string s) { if (s == "TIAV11") return ApplicationType.TIA; return Telvinia.Component.ExEnum.toEnum<ApplicationType>(s); }
        /// <summary>
        /// Same as the string overload but for boxed values; s must not be null, because Equals is
        /// called on it.
        /// </summary>
        public static ApplicationType toAppType(this object s)
        {
            if (s.Equals("TIAV11"))
                return ApplicationType.TIA;
            else
                return Telvinia.Component.ExEnum.toEnum<ApplicationType>(s);
        }

    }
}
