/*
 * Defines string conversion for one TEContentType, exposed as CT. It converts between native and
 * TELVINIA forms and lists tags as objects. It replaces tags, numbers and formats with given
 * strings, and it exposes old-to-new mapping tuples.
 */
using System.Collections.Generic;
using Telvinia.Component;
namespace Telvinia.Data.Base
{
    public interface StringOpsIF
    {
        StringOpsFmtTagsBase FmtTags { get;}

        /// <summary>
        /// This method takes a List&lt;object&gt; of nodes, which is the same type GetTags returns;
        /// ConvertTelviniaTagsToNative does the same for a TxtPair.
        /// </summary>
        string FmtsTelviniaToNative(string s, List<object> nodes);
        string xferTags(string src, string tgt);
        string AllRemOrNativeToTELVINIA(string s, bool remTags, bool remFmts);
        string ReplaceAll(string s, string repTag, string repNum, string repFmt);
        string ConvertText(string s);
        List<object> GetTags(string s);
        List<(string old, string nw)> MappingToTELVINIA { get; }
        List<(string old, string nw)> MappingToEmpty { get; }
        string transitiveTranslation(string s, TxtPair tpl1);
        TxtPair ConvertTelviniaTagsToNative(TxtPair tp, List<object> nodes);
        TEContentType CT { get; }
    }
}
