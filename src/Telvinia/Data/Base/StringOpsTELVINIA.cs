/*
 * Builds and strips the __Vn__ field placeholders and removes Telvinia format markup, choosing the
 * steps by content type.
 */
using Telvinia.Component;
using Telvinia.Str;
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    static public class StringOpsTELVINIA
    {
        public const string telviniaOpen = "__V";
        public const string telviniaClose = "__";
        public const string zzzz = null;

        /// <summary>
        /// BuildPlaceHolder(3) gives "__V3__".
        /// </summary>
        static public string BuildPlaceHolder(int i) => telviniaOpen + i + telviniaClose;

        static public string FmtsTelviniaRem(this string s) => StringOpsBase.fmtTELVINIA.Clear(s);

        static public string FmtsTelviniaFldsRem(this string s)
        {
            string vt = s;
            int i = 0;
            while ((i = vt.IndexOf(telviniaOpen, i)) != -1)
            {
                // The search for the closer starts after the three characters of "__V". Once a
                // span is removed, i stays put, so adjacent placeholders go too; "a__V2____V5__b"
                // becomes "ab". An unclosed opener is skipped.
                int j = vt.IndexOf(telviniaClose, i + 3);
                if (j == -1)
                {
                    i += telviniaOpen.Length;
                }
                else
                {
                    vt = vt.Remove(i, j - i + telviniaClose.Length);
                }
            }
            return vt;
        }

        static public string TagTelviniaRem(this string text, TEContentType ct)
        {
            string vt = text;
            // FacTalk throws; strict XML types lose their formats and then their fields; all other
            // types are returned unchanged.
            if (ExTEContentType.IsFacTalk(ct))
            {
                throw null;
            }
            else if (ExTEContentType.IsXMLStrict(ct))
            {
                vt = vt.FmtsTelviniaRem().FmtsTelviniaFldsRem();
            }
            return vt;
        }

        static public TxtPair TagTelviniaRem(this TUIF tu)
        {
            return new TxtPair(tu.TxtPair.Src.TagTelviniaRem(tu.ct), tu.TxtPair.Tgt.TagTelviniaRem(tu.ct));
        }
    }
}
