/*
 * Builds one table of the characters each listed code page can hold, once per process. shortToLong
 * sends a short code page key to a .NET encoding name, or to null where no encoding is looked up.
 * pages gives short keys a description, and WinCPNames lists the encodings the runtime reports.
 * The static constructor in the other part fills chars31 and then calls createPages2, which joins
 * these tables into pages2, so every value there begins with control characters 1 to 31.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Telvinia.Resources
{
     internal partial class CodePagesTexts
     {
        /// <summary>
        /// Holds characters 1 to 31 in order. It is null until setChars31 runs, and the static
        /// constructor calls that before createPages2 reads it.
        /// </summary>
        static string chars31;
        static readonly Dictionary<string, string> WinCPNames = createWInCPNames();
        /// <summary>
        /// A non-null value must match an encoding's Name exactly, case included, because
        /// createPages2 looks it up in WinCPNames with the default comparer. A null value makes
        /// createPages2 take the text from pages instead.
        /// </summary>
        static readonly Dictionary<string, string> shortToLong = new Dictionary<string, string>
        {
            { "ISO-8859-1", "iso-8859-1" },
            { "ISO-8859-2", "iso-8859-2" },
            { "ISO-8859-3", "iso-8859-3" },
            { "ISO-8859-4", "iso-8859-4" },
            { "ISO-8859-5", "iso-8859-5" },
            { "ISO-8859-6", "iso-8859-6" },
            { "ISO-8859-7", "iso-8859-7" },
            { "ISO-8859-8", "iso-8859-8" },
            { "ISO-8859-9", "iso-8859-9" },
            { "ISO-8859-10", "iso-8859-10" },
            { "ISO-8859-13", "iso-8859-13" },
            { "ISO-8859-14", "iso-8859-14" },
            { "ISO-8859-15", "iso-8859-15" },
            { "cp437", "ibm437" },
            { "cp737", "ibm737" },
            { "cp775", "ibm775" },
            { "cp850", "ibm850" },
            { "cp852", "ibm852" },
            { "cp855", "ibm855" },
            { "cp857", "ibm857" },
            { "cp860", "ibm860" },
            { "cp861", "ibm861" },
            { "cp862", "dos-862" },
            { "cp863", "cp863" },
            { "cp864", "dos-720" },
            { "cp865", "ibm865" },
            { "cp866", "ibm866" },
            { "cp869", "ibm869" },
            { "Mac", null },
            { "KOI8-R", "koi8-r" },
            { "KOI8-U", null },
            { "KZ-1048", null },
            { "big5hkscs", null },
            { "big5", "Big5" },
		    { "gbk", "gbk" },
            { "EUC-KR", "EUC-KR" },
            { "EUC-JP", "EUC-JP" },
            { "SHIFT-JIS", "shift_jis" },
	    { "latin9", "latin9" },
	    { "gb18030", "gb18030" },
            { "windows-874", "windows-874" },
            { "windows-1250", "windows-1250" },
            { "windows-1251", "windows-1251" },
            { "windows-1252", "windows-1252" },
            { "windows-1253", "windows-1253" },
            { "windows-1254", "windows-1254" },
            { "windows-1255", "windows-1255" },
            { "windows-1256", "windows-1256" },
            { "windows-1257", "windows-1257" },
            { "windows-1258", "windows-1258" },
            { "HP-MACINTOSH", null },
            { "TIS-620", "TIS-620" },
            { "ARMSCII_8" /*AM*/, null },
            { "windows-1255_swapped" /*IL*/, null },
            { "KOI8-RU" /*ukr*/, null },
            { "ISIRI_3342(x-ISCII91)" /*IR*/, null },
            { "ISIRI_3342" /*IR*/, "x-iscii-de" },
            { "Georgian_PS" /*GE*/, null },
            { "BAG BHUTI7/" /*IN*/, null },
        };
        /// <summary>
        /// Keys are either (encoding name, runtime display name) or (short key, null). Any access
        /// to a static member runs the static constructor first, so readers never see this null.
        /// </summary>
        internal static Dictionary<(string, string), string> pages2 = null;
        /// <summary>
        /// Maps a short key to its description, with spaces written as the HTML entity for a
        /// non-breaking space; some values are null.
        /// </summary>
        internal static Dictionary<string, string> pages =  new Dictionary<string, string>
        {
            { "ISO-8859-1", "Latin&nbsp;1&nbsp;(Western&nbsp;European)" },
            { "ISO-8859-2", "Latin&nbsp;2&nbsp;(Central&nbsp;and&nbsp;Eastern&nbsp;European)" },
            { "ISO-8859-3", "Latin&nbsp;3&nbsp;(South&nbsp;European)" },
            { "ISO-8859-4", "Latin&nbsp;4&nbsp;(North&nbsp;European)" },
            { "ISO-8859-5", "Latin/Cyrillic" },
            { "ISO-8859-6", "Latin/Arabic" },
            { "ISO-8859-7", "Latin/Greek" },
            { "ISO-8859-8", "Latin/Hebrew" },
            { "ISO-8859-9", "Western&nbsp;European&nbsp;with&nbsp;Turkish&nbsp;instead&nbsp;of&nbsp;Icelandic" },
            { "ISO-8859-10", "Nordic&nbsp;languages" },
            { "ISO-8859-13", "Baltic&nbsp;languages" },
            { "ISO-8859-14", "South-Eastern&nbsp;European&nbsp;languages" },
            { "ISO-8859-15", "Western&nbsp;European&nbsp;with&nbsp;Euro&nbsp;sign" },
            { "cp437", "MS-DOS&nbsp;Latin&nbsp;US" },
            { "cp737", "MS-DOS&nbsp;Greek" },
            { "cp775", "PC&nbsp;Baltic" },
            { "cp850", "MS-DOS&nbsp;Latin&nbsp;1" },
            { "cp852", "MS-DOS&nbsp;Latin&nbsp;2" },
            { "cp855", "MS-DOS&nbsp;Cyrillic" },
            { "cp857", "MS-DOS&nbsp;Turkish" },
            { "cp860", "MS-DOS&nbsp;Portuguese" },
            { "cp861", "MS-DOS&nbsp;Icelandic" },
            { "cp862", "MS-DOS&nbsp;Hebrew" },
            { "cp863", "MS-DOS&nbsp;French Canada" },
            { "cp864", "MS-DOS&nbsp;Arabic" },
            { "cp865", "MS-DOS&nbsp;Nordic" },
            { "cp866", "MS-DOS&nbsp;Russian" },
            { "cp869", "MS-DOS&nbsp;Greek 2" },
            { "KOI8-R", "Russian" },
            { "KOI8-U", "Ukrainian" },
            { "HP-MACINTOSH", "Mac&nbsp;OS&nbsp;Roman" }, 
            { "big5", "Big5&nbsp;Chinese" },
            { "big5hkscs", "Big5&nbsp;Traditional&nbsp;Chinese&nbsp;with&nbsp;Hongkong&nbsp;supplement" },
            { "gbk", "GBK&nbsp;Simplified&nbsp;Chinese" },
            { "EUC-KR", "EUC&nbsp;Korean" },
            { "EUC-JP", "EUC&nbsp;Japanese" },
            { "SHIFT-JIS", "Shift-JIS&nbsp;Japanese" },
	    { "latin9", "ISO-8859-15&nbsp;(Western&nbsp;European&nbsp;with&nbsp;Euro&nbsp;sign)" },
	    { "gb18030", "GB18030" },
	    { "koi8-u", null },
            { "cp942", null },
            { "cp943", null },
            { "cp949", null },
            { "IBM220", null },
            { "cp870", null },
            { "ebcdic-de-273+euro", null },
        };
        /// <summary>
        /// Keeps the first DisplayName met for each encoding Name that GetEncodings reports, and
        /// skips any entry whose handling throws.
        /// </summary>
        static Dictionary<string, string> createWInCPNames()
        {
            var dict = new Dictionary<string, string>();
            var encodingInfos = System.Text.Encoding.GetEncodings();
            foreach (var ei in encodingInfos) {
                try
                {
                    if (!dict.ContainsKey(ei.Name))
                        dict.Add(ei.Name, ei.DisplayName);
                }
                catch (Exception)
                {
                }
            }
            return dict;
        }

        static Dictionary<(string, string), string> createPages2()
        {
            var dict2 = new Dictionary<(string, string), string>();
            foreach (var k in shortToLong.Keys)
            {
                try
                {
                    var longKey = shortToLong[k];
                    if (longKey != null)
                    {
                        // Throws KeyNotFoundException when longKey is not a reported Name; the
                        // catch below then leaves the short key out of pages2, as it does when
                        // encChars cannot get the encoding.
                        string winDisplayName = WinCPNames[longKey];
                        var key2 = (longKey, winDisplayName);
                        // When two short keys name the same encoding, only the first is kept,
                        // which also spares a second scan of the whole character range.
                        if (!dict2.ContainsKey(key2))
                            dict2.Add(key2, chars31 + encChars(longKey));
                    }
                    else
                    {
                        // For example, "KOI8-U" gives the key ("KOI8-U", null) and the value
                        // chars31 + "Ukrainian". A short key absent from pages, such as "Mac",
                        // throws here and is left out.
                        dict2.Add((k, null), chars31 + pages[k]);
                    }
                }
                catch (Exception)
                {
                }
            }
            // Stores the table in pages2 as well as returning it; the static constructor relies
            // only on the stored field.
            return pages2 = dict2;
        }
    }
}
