/*
 * Base class for converting text between a native format-tag syntax and Telvinia's own tags.
 * Subclasses supply the list of (native, Telvinia) pairs and the format-specific operations. The
 * protected helpers apply that list by plain string replacement, pair by pair in list order, to
 * remove, replace or translate format tags in either direction. Static members hold the tag
 * templates, the tag sets for TIA, WinCC flexible, Telvinia and empty output, and the converter
 * pairs built from those sets.
 */
using System;
using System.Collections.Generic;
using S = Telvinia.Resources.S;

namespace Telvinia.Data.Base {
    public abstract class StringOpsBase : StringOpsIF { //abstract class for xfer_string_operations

        public abstract TEContentType CT { get; }
        public abstract string xferTags(string src, string tgt); //called when dropping fields from TELVINIA in the fp, <FieldImage04Base> structs may change handle and such
        public abstract string ConvertText(string s/*input: text*/);
        public abstract List<object> GetTags(string s/*input: text*/);
        public abstract List<(string old, string nw)> MappingToTELVINIA { get; }
        public abstract List<(string old, string nw)> MappingToEmpty { get; }
        public abstract TxtPair ConvertTelviniaTagsToNative(TxtPair tp, List<object> nodes/*<FieldImage04Base>*/);
        /// <summary>converts format/control tags to Telvinia-SimpleText-Fmt-Tags</summary>
        public abstract string FmtRemOrNativeToTelvinia(string s, bool remFmts);
        public abstract string ReplaceNum(string s, string rep);
        public abstract string FldRemOrNativeToTelvinia(string s, bool remTags);
        public abstract string ReplaceTag(string s, string rep);
        public abstract string ReplaceFmt(string s, string rep);
        public abstract string FmtsTelviniaToNative(string s, List<object> nodes);
        public abstract string transitiveTranslation(string s, TxtPair tpl1);
        /// <summary>
        /// The format tag set is fixed at construction and has no setter.
        /// </summary>
        public StringOpsBase(StringOpsFmtTagsBase fmts) { FmtTags = fmts; }
        public StringOpsFmtTagsBase FmtTags { get;}
        /// <summary>
        /// Order matters: tags are replaced first, then format tags, then numbers, so text inserted
        /// by an earlier step is seen by the later ones, e.g. a digit in repTag can itself be
        /// replaced by ReplaceNum.
        /// </summary>
        public virtual string ReplaceAll(string s, string repTag, string repNum, string repFmt) => ReplaceNum(ReplaceFmt(ReplaceTag(s, repTag), repFmt), repNum);
        /// <summary>
        /// Field tags are converted or removed before format tags.
        /// </summary>
        public string AllRemOrNativeToTELVINIA(string s, bool remTags, bool remFmts) => FmtRemOrNativeToTelvinia(FldRemOrNativeToTelvinia(s, remTags), remFmts);

        /// <summary>
        /// Only the native side of each pair is deleted; Telvinia tags already in s are left
        /// unchanged.
        /// </summary>
        protected string FmtRem(string s) {
            string sret = s;
            foreach (var p in MappingToTELVINIA) {
                var old = p.old;
                sret = sret.Replace(old, "");
            }
            return sret;
        }
        protected string RepFmt(string s, string rep) {
            // A null replacement returns the text unchanged, while an empty replacement deletes
            // the native tags.
            if (rep == null) return s;
            string sret = s;
            foreach (var p in MappingToTELVINIA) {
                var old = p.old;
                sret = sret.Replace(old, rep);
            }
            return sret;
        }
        /// <summary>
        /// Each pair works on the result of the previous pair, so when tag texts overlap, the order
        /// of MappingToTELVINIA decides the result.
        /// </summary>
        protected string FmtNativeToTELVINIA(string s) {
            string sret = s;
            foreach (var p in MappingToTELVINIA) {
                var old = p.old;
                var nw = p.nw;
                sret = sret.Replace(old, nw);
            }
            return sret;
        }
        /// <summary>
        /// This is the reverse direction: each Telvinia text becomes its native text. Any
        /// Telvinia-looking text that was in the input before conversion is turned into native tags
        /// as well.
        /// </summary>
        protected string FmtsTelviniaToNative(string s) {
            string sret = s;
            foreach (var p in MappingToTELVINIA) {
                var old = p.old;
                var nw = p.nw;
                sret = sret.Replace(nw, old);
            }
            return sret;
        }

        //fmt tag rules
        public const string fmtStart    =   "<{0}>";
        public const string fmtStop     =  "</{0}>";
        public const string fmtDCCSS    =   "__{0}__";

        //tag elements
        public const string b           = "b";
        public const string u           = "u";
        public const string i           = "i";
        /// <summary>
        /// The fourth tag name is f in the WinCC flexible and Telvinia sets and blink in the TIA
        /// set.
        /// </summary>
        public const string f           = "f";
        public const string blink       = "blink";
        public const string text        = "text";

        public const string field       = "field";
        public const string zzzconst    = null;

        /// <summary>
        /// These evaluate to &lt;text&gt; and &lt;/text&gt;.
        /// </summary>
        public static readonly string text1 = S.exFmt("<{0}>", text);
        public static readonly string text2 = S.exFmt("</{0}>", text);
        public static readonly StringOpsFmtTagsPair fmt2zzz;

        /// <summary>
        /// Each set takes a start-tag builder, an end-tag builder and four tag names. The Telvinia
        /// builders lower-case the name for the start tag and upper-case it for the end tag, so b
        /// gives __b__ and __B__.
        /// </summary>
        public static readonly StringOpsFmtTagsBUIF fmtTELVINIA     = new StringOpsFmtTagsBUIF(s => S.exFmt("__{0}__"   , s.ToLower()), s => S.exFmt("__{0}__",    s.ToUpper()),    b, u, i, f);
        public static readonly StringOpsFmtTagsBUIF fmtTIA     = new StringOpsFmtTagsBUIF(s => S.exFmt("<{0}>"     , s),             s => S.exFmt("</{0}>",     s),              b, u, i, blink);
        public static readonly StringOpsFmtTagsBUIF fmtWCF     = new StringOpsFmtTagsBUIF(s => S.exFmt("<{0}>"     , s),             s => S.exFmt("</{0}>",     s),              b, u, i, f);
        /// <summary>
        /// All four tag names are empty strings here.
        /// </summary>
        public static readonly StringOpsFmtTagsBUIF fmtEmpty   = new StringOpsFmtTagsBUIF(s => S.exFmt("__{0}__"   , s.ToLower()), s => S.exFmt("__{0}__",    s.ToUpper()),    "", "", "", "");
        public static readonly StringOpsFmtTagsBUIF fmtzzz     = null;

        /// <summary>
        /// Each pair maps a source tag set to a target tag set; EmptyToEmpty uses a pair type that
        /// is built without any tag sets.
        /// </summary>
        public static readonly StringOpsFmtTagsPair WCFToEmpty  = new StringOpsFmtTagsPairBUIF(fmtWCF, fmtEmpty);
        public static readonly StringOpsFmtTagsPair TIAToEmpty  = new StringOpsFmtTagsPairBUIF(fmtTIA, fmtEmpty);
        public static readonly StringOpsFmtTagsPair WCFToTELVINIA    = new StringOpsFmtTagsPairBUIF(fmtWCF, fmtTELVINIA  );
        public static readonly StringOpsFmtTagsPair TIAToTELVINIA    = new StringOpsFmtTagsPairBUIF(fmtTIA, fmtTELVINIA  );
        public static readonly StringOpsFmtTagsPair EmptyToEmpty= new StringOpsFmtTagsPairNONE();
    }
}
