/*
 * Helpers for the data-source layer: a spreadsheet open check, typed parsing of UTF-8 byte
 * buffers, a table-driven CRC over streams, byte arrays and strings, and string routines for CSV
 * quoting and term search. Numbered backups of a file are kept in a rotating set of slots. The
 * same file adds a cached font lookup, an abstract base for project objects with terminology and
 * translation-memory connections, and an INI store held as inisection/inientry XML elements that
 * are read in the constructor and written back by Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Telvinia;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Stateless extension and utility methods; the only shared data are the read-only CRC table
    /// and the code-page encoder, so calls need no order.
    /// </summary>
    public static class DSHelpers
    {
        /// <summary>
        /// Goes between the number and the original extension in backup names, e.g.
        /// data.003.bak.csv.
        /// </summary>
        public const string BACKUP_SUFFIX = ".bak";
        /// <summary>
        /// Backup slots are numbered 0 to this value; BackupFile deletes slot 10 before shifting,
        /// and GetBackups scans only slots 0 to 9.
        /// </summary>
        public const int MAXIMUM_BACKUPS = 10;
        private const ulong poly = 0xFFFFFFFF;

        #region helpers
        /// <summary>
        /// Returns false when the file is missing or when opening it throws for any reason; a
        /// successful open is closed at once, so no handle stays held.
        /// </summary>
        public static bool CheckCanOpenXLS(string filename)
        {
            try {
                if (!File.Exists(filename)) return false;

                Spreadsheet.SpreadSheetFac.OpenOrCreate(filename, false, true).Close();
                return true;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Decodes the buffer as UTF-8 and parses the text with Convert, which formats by the
        /// current culture. For example, bytes "42" with typeof(int) give a boxed 42. Types not
        /// listed return null, and text that doesn't parse throws.
        /// </summary>
        public static object ConvertFromByteA(byte[] buffer, Type type) {
            string s = Encoding.UTF8.GetString(buffer);
            if (type == typeof(string)) {
                return s;
            } else if (type == typeof(long)) {
                return Convert.ToInt64(s);
            } else if (type == typeof(int)) {
                return Convert.ToInt32(s);
            } else if (type == typeof(bool)) {
                return Convert.ToBoolean(s);
            } else if (type == typeof(float)) {
                return (float)Convert.ToDouble(s);
            } else if (type == typeof(double)) {
                return Convert.ToDouble(s);
            } else if (type == typeof(decimal)) {
                return Convert.ToDecimal(s);
            } else if (type == typeof(DateTime)) {
                return Convert.ToDateTime(s);
            }
            return null;

        }

        #endregion

        #region CRC

        /// <summary>
        /// Lookup table for the byte-at-a-time update in CalculateCRC. The index is the running
        /// value's low byte XORed with the input byte, so it always lies between 0 and 255.
        /// </summary>
        private static readonly ulong[] crcLookup = {
                0x000000000, 0x077073096, 0x0ee0e612c, 0x0990951ba, 0x0076dc419,
                0x0706af48f, 0x0e963a535, 0x09e6495a3, 0x00edb8832, 0x079dcb8a4,
                0x0e0d5e91e, 0x097d2d988, 0x009b64c2b, 0x07eb17cbd, 0x0e7b82d07,
                0x090bf1d91, 0x01db71064, 0x06ab020f2, 0x0f3b97148, 0x084be41de,
                0x01adad47d, 0x06ddde4eb, 0x0f4d4b551, 0x083d385c7, 0x0136c9856,
                0x0646ba8c0, 0x0fd62f97a, 0x08a65c9ec, 0x014015c4f, 0x063066cd9,
                0x0fa0f3d63, 0x08d080df5, 0x03b6e20c8, 0x04c69105e, 0x0d56041e4,
                0x0a2677172, 0x03c03e4d1, 0x04b04d447, 0x0d20d85fd, 0x0a50ab56b,
                0x035b5a8fa, 0x042b2986c, 0x0dbbbc9d6, 0x0acbcf940, 0x032d86ce3,
                0x045df5c75, 0x0dcd60dcf, 0x0abd13d59, 0x026d930ac, 0x051de003a,
                0x0c8d75180, 0x0bfd06116, 0x021b4f4b5, 0x056b3c423, 0x0cfba9599,
                0x0b8bda50f, 0x02802b89e, 0x05f058808, 0x0c60cd9b2, 0x0b10be924,
                0x02f6f7c87, 0x058684c11, 0x0c1611dab, 0x0b6662d3d, 0x076dc4190,
                0x001db7106, 0x098d220bc, 0x0efd5102a, 0x071b18589, 0x006b6b51f,
                0x09fbfe4a5, 0x0e8b8d433, 0x07807c9a2, 0x00f00f934, 0x09609a88e,
                0x0e10e9818, 0x07f6a0dbb, 0x0086d3d2d, 0x091646c97, 0x0e6635c01,
                0x06b6b51f4, 0x01c6c6162, 0x0856530d8, 0x0f262004e, 0x06c0695ed,
                0x01b01a57b, 0x08208f4c1, 0x0f50fc457, 0x065b0d9c6, 0x012b7e950,
                0x08bbeb8ea, 0x0fcb9887c, 0x062dd1ddf, 0x015da2d49, 0x08cd37cf3,
                0x0fbd44c65, 0x04db26158, 0x03ab551ce, 0x0a3bc0074, 0x0d4bb30e2,
                0x04adfa541, 0x03dd895d7, 0x0a4d1c46d, 0x0d3d6f4fb, 0x04369e96a,
                0x0346ed9fc, 0x0ad678846, 0x0da60b8d0, 0x044042d73, 0x033031de5,
                0x0aa0a4c5f, 0x0dd0d7cc9, 0x05005713c, 0x0270241aa, 0x0be0b1010,
                0x0c90c2086, 0x05768b525, 0x0206f85b3, 0x0b966d409, 0x0ce61e49f,
                0x05edef90e, 0x029d9c998, 0x0b0d09822, 0x0c7d7a8b4, 0x059b33d17,
                0x02eb40d81, 0x0b7bd5c3b, 0x0c0ba6cad, 0x0edb88320, 0x09abfb3b6,
                0x003b6e20c, 0x074b1d29a, 0x0ead54739, 0x09dd277af, 0x004db2615,
                0x073dc1683, 0x0e3630b12, 0x094643b84, 0x00d6d6a3e, 0x07a6a5aa8,
                0x0e40ecf0b, 0x09309ff9d, 0x00a00ae27, 0x07d079eb1, 0x0f00f9344,
                0x08708a3d2, 0x01e01f268, 0x06906c2fe, 0x0f762575d, 0x0806567cb,
                0x0196c3671, 0x06e6b06e7, 0x0fed41b76, 0x089d32be0, 0x010da7a5a,
                0x067dd4acc, 0x0f9b9df6f, 0x08ebeeff9, 0x017b7be43, 0x060b08ed5,
                0x0d6d6a3e8, 0x0a1d1937e, 0x038d8c2c4, 0x04fdff252, 0x0d1bb67f1,
                0x0a6bc5767, 0x03fb506dd, 0x048b2364b, 0x0d80d2bda, 0x0af0a1b4c,
                0x036034af6, 0x041047a60, 0x0df60efc3, 0x0a867df55, 0x0316e8eef,
                0x04669be79, 0x0cb61b38c, 0x0bc66831a, 0x0256fd2a0, 0x05268e236,
                0x0cc0c7795, 0x0bb0b4703, 0x0220216b9, 0x05505262f, 0x0c5ba3bbe,
                0x0b2bd0b28, 0x02bb45a92, 0x05cb36a04, 0x0c2d7ffa7, 0x0b5d0cf31,
                0x02cd99e8b, 0x05bdeae1d, 0x09b64c2b0, 0x0ec63f226, 0x0756aa39c,
                0x0026d930a, 0x09c0906a9, 0x0eb0e363f, 0x072076785, 0x005005713,
                0x095bf4a82, 0x0e2b87a14, 0x07bb12bae, 0x00cb61b38, 0x092d28e9b,
                0x0e5d5be0d, 0x07cdcefb7, 0x00bdbdf21, 0x086d3d2d4, 0x0f1d4e242,
                0x068ddb3f8, 0x01fda836e, 0x081be16cd, 0x0f6b9265b, 0x06fb077e1,
                0x018b74777, 0x088085ae6, 0x0ff0f6a70, 0x066063bca, 0x011010b5c,
                0x08f659eff, 0x0f862ae69, 0x0616bffd3, 0x0166ccf45, 0x0a00ae278,
                0x0d70dd2ee, 0x04e048354, 0x03903b3c2, 0x0a7672661, 0x0d06016f7,
                0x04969474d, 0x03e6e77db, 0x0aed16a4a, 0x0d9d65adc, 0x040df0b66,
                0x037d83bf0, 0x0a9bcae53, 0x0debb9ec5, 0x047b2cf7f, 0x030b5ffe9,
                0x0bdbdf21c, 0x0cabac28a, 0x053b39330, 0x024b4a3a6, 0x0bad03605,
                0x0cdd70693, 0x054de5729, 0x023d967bf, 0x0b3667a2e, 0x0c4614ab8,
                0x05d681b02, 0x02a6f2b94, 0x0b40bbe37, 0x0c30c8ea1, 0x05a05df1b,
                0x02d02ef8d,
            };

        /// <summary>
        /// Code page 1252, so the string overload hashes the same bytes as text stored in that
        /// encoding.
        /// </summary>
        private static readonly Encoding encoder = Encoding.GetEncoding(1252);

        /// <summary>
        /// Covers the whole stream from offset 0, whatever the current position is.
        /// </summary>
        public static long CalculateCRC(this Stream st)
        {
            return CalculateCRC(st, 0, st.Length);
        }

        /// <summary>
        /// Starts at all ones. Each byte shifts the running value right by 8 and XORs in the table
        /// entry, and the result is inverted at the end. Only the upper bound is checked against
        /// st.Length.
        /// </summary>
        public static long CalculateCRC(Stream st, long beginPosition, long length)
        {
            ulong crc = 0xFFFFFFFF;
            long prevpos = st.Position;
            long endPosition = beginPosition + length;
            if (endPosition > st.Length)
            {
                throw new Exception("Out of bounds. beginposition + length is greater than the length of the Stream");
            }

            try
            {
                // The BufferedStream reads ahead from st and moves its position, so the caller's
                // position is saved first and put back after the loop.
                st.Position = beginPosition;
                BufferedStream bufferedStream = new BufferedStream(st);
                for (long i = beginPosition; i < endPosition; i++)
                {
                    // At end of stream ReadByte returns -1, which Convert.ToByte rejects with an
                    // exception. That exception is logged and rethrown below.
                    byte inchar = Convert.ToByte(bufferedStream.ReadByte());
                    crc = (crc >> 8) ^ crcLookup[((crc & 0xFF) ^ inchar)];
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                throw;
            }
            // Only reached on success; when an exception is rethrown, the stream is left wherever
            // the buffered reads stopped.
            st.Position = prevpos;

            // Table entries and the starting value fit in 32 bits and the update only shifts
            // right, so the result stays between 0 and 0xFFFFFFFF and always fits in a long.
            return Convert.ToInt64(crc ^ 0xFFFFFFFF);
        }

        public static long CalculateCRC(string text)
        {
            return CalculateCRC(encoder.GetBytes(text));
        }

        /// <summary>
        /// Uses the same update and inversion as the stream overload, so the same bytes give the
        /// same value from either.
        /// </summary>
        public static long CalculateCRC(byte[] by)
        {
            ulong crc = 0xFFFFFFFF;

            long length = by.Length;
            for (long i = 0; i < length; i++)
            {
                crc = (crc >> 8) ^ crcLookup[((crc & 0xFF) ^ by[i])];
            }

            return Convert.ToInt64(crc ^ 0xFFFFFFFF);
        }
        #endregion
        #region String functions

        /// <summary>
        /// Counts the word.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="word">The word.</param>
        /// <returns></returns>
        public static int CountWord(string str, string word) {
            // Counts non-overlapping occurrences from the length that removing them takes away.
            // For "abcab" and "ab", 5 minus 1 is 4, and 4 / 2 = 2. For "aaa" and "aa" the result
            // is 1. An empty word makes string.Replace throw.
            if (str == null || word == null) return 0;
            int originalLength = str.Length;
            str = str.Replace(word, "");
            return (originalLength - str.Length) / word.Length;
        }

        #endregion

        #region CSV Helper

        /// <summary>
        /// Converts an encoded string into a decoded one
        /// </summary>
        /// <param name="s">the string to convert</param>
        /// <returns>a decoded string</returns>
       public static string DecodeQuotes(this string s) {
            // Collapses each doubled quote, so a""b becomes a"b. It doesn't strip surrounding
            // quotes.
            return s.Replace("\"\"", "\"");
        }

        /// <summary>
        /// Converts a decoded string into an encoded one
        /// </summary>
        /// <param name="s">the string to convert</param>
        /// <returns>an encoded string</returns>
        public static string EncodeQuotes(this string s) {
            // Inverse of DecodeQuotes: a"b becomes a""b.
            return s.Replace("\"", "\"\"");
        }

        /// <summary>
        /// checks whether a string needs quotes or not
        /// </summary>
        /// <param name="s">The string to check</param>
        /// <returns>true if quotes are needed, false otherwise</returns>
        public static bool needsQuotes(this string s, char separator) {
            // A cell needs quoting if it holds a quote, CR, LF or the separator, because any of
            // these would otherwise split or break the field.
            return s.IndexOfAny(new char[] { '"', '\r', '\n', separator }) != -1;
        }

        /// <summary>
        /// Decodes a quoted string safely
        /// </summary>
        /// <param name="s">the string to decode</param>
        /// <returns>the unquoted string if the string was quoted, otherwise the same string</returns>
        public static string SafeDecodeQuoteCell(this string s) {
            // For "x""y" with its surrounding quotes, it drops the outer pair and then collapses
            // the inner doubled quote, giving x"y.
            return s.isQuoted() ? DecodeQuotes(s.Substring(1, s.Length - 2)) : s;
        }

        /// <summary>
        /// Encodes a string as a CSVCell, adding quotes
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string EncodeQuoteCell(this string cll) {
            // Escapes inner quotes before wrapping, so the result always round-trips through
            // SafeDecodeQuoteCell.
            return '"' + EncodeQuotes(cll) + '"';
        }

        /// <summary>
        /// CSVQuote.always quotes every cell and CSVQuote.necessity quotes only cells that
        /// needsQuotes flags. Any other value returns the cell unchanged.
        /// </summary>
        public static string EncodeCell(this string cll, char separator, CSVQuote q) {
            if (q == CSVQuote.always || (q == CSVQuote.necessity && needsQuotes(cll, separator)))
                return EncodeQuoteCell(cll);
            else
                return cll;
        }

        /// <summary>
        /// Puts the separator between cells but not after the last one. An empty array gives an
        /// empty line.
        /// </summary>
        public static string BuildCSVLine(this string[] clls, char separator, CSVQuote q) {
            StringBuilder line = new StringBuilder();
            for (int i = 0; i < clls.Length; i++) {
                line.Append(EncodeCell(clls[i], separator, q));
                if (i < clls.Length - 1) line.Append(separator);
            }
            return line.ToString();
        }

        /// <summary>
        /// Determines whether [contains term] [the specified text].
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="term">Word to be found in the text.</param>
        /// <returns>
        ///     <c>true</c> if [contains term] [the specified text]; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsTerm(string text, string term) {
            // Both sides are lowercased and only the term is trimmed, so the match ignores case
            // and any spaces around the term.
            string textlower = text.ToLower();
            string termlower = term.ToLower().Trim();

            // A term with any non-word character, such as a space or hyphen, is tested as a plain
            // substring, because word boundaries don't fit such terms.
            if (Regex.IsMatch(termlower, @"\W")) {
                if (textlower.Contains(termlower))
                    return true;
            } else if (Regex.IsMatch(textlower, string.Format(@"\b\d*{0}\d*\b", Regex.Escape(termlower)))) {
                return true;
            }

            return false;
        }

        public static bool isQuoted(this string s) {
            return (s.StartsWith("\"") && s.EndsWith("\""));
        }

        public static string RemoveQuotes(this string s) {
            // Doesn't check for quotes itself. It drops the first and last characters, and a
            // string of two or fewer characters becomes empty.
            return s.Length <= 2 ? "" : s.Substring(1, s.Length - 2);
        }

        /// <summary>
        /// After optional outer stripping, each doubled quote becomes one quote and a lone quote is
        /// dropped. For example, a""b"c becomes a"bc.
        /// </summary>
        public static string RemoveQuotes(this string cur, bool strip_quotes) {
            if (strip_quotes && (isQuoted(cur))) { cur = RemoveQuotes(cur); }
            string new_cur = "";
            bool was_double = false;
            for (int c = 0; c < cur.Length; ++c) {
                if (cur[c] != '\"') {
                    new_cur += cur[c];
                    was_double = false;
                }
                else {
                    if (was_double) {
                        new_cur += '\"';
                        was_double = false;
                    }
                    else {
                        was_double = true;
                    }
                }
            }
            return new_cur;
        }

        /// <summary>
        /// Rewrites the array elements in place; nothing is returned.
        /// </summary>
        public static void StripCharacters(this string[] row, bool strip_quotes) {
            for (int c = 0; c < row.Length; ++c) row[c] = RemoveQuotes(row[c], strip_quotes);
        }

        /// <summary>
        /// Removes one trailing CRLF or LF. A lone trailing CR is kept.
        /// </summary>
        public static string CutLineEnd(this string line) {
            if (line.EndsWith("\r\n")) {
                line = line.Substring(0, line.Length - 2);
            }
            else if (line.EndsWith("\n")) {
                line = line.Substring(0, line.Length - 1);
            }
            return line;
        }

        #endregion


        #region backup

        /// <summary>
        /// Names are built as directory plus base name, then the number in three digits, ".bak" and
        /// the extension. For C:\d\data.csv, BakCsv gives data.000.bak.csv and CsvBak gives
        /// data.csv.000.bak. The scan stops at the first missing slot, so the list is the unbroken
        /// run from 000.
        /// </summary>
        private static string[] GetBackups(string filename, BackupFileFormat backupformat)
        {
            List<string> backups = new List<string>();
            for (int i = 0; i < MAXIMUM_BACKUPS; ++i)
            {
                string format = "";
                switch (backupformat)
                {
                    case BackupFileFormat.BakCsv:
                        format = @"{0}.{1:D3}{2}{3}";
                        break;
                    case BackupFileFormat.CsvBak:
                        format = @"{0}{3}.{1:D3}{2}";
                        break;
                    default:
                        break;
                }
                // An unrecognized format leaves the pattern empty. The name is then empty,
                // File.Exists is false, and the list comes back empty.
                string filenamealt = String.Format(format, new object[] { Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename)), i, DSHelpers.BACKUP_SUFFIX, Path.GetExtension(filename) });
                if (!File.Exists(filenamealt))
                    break;
                else
                    backups.Add(filenamealt);
            }
            return backups.ToArray();
        }

        public static void BackupFile(string filename, BackupFileFormat backupformat)
        {
            string[] backups = GetBackups(filename, backupformat);
            String format = "";
            switch (backupformat)
            {
                case BackupFileFormat.BakCsv:
                    format = @"{0}.{1:D3}{2}{3}";
                    break;
                case BackupFileFormat.CsvBak:
                    format = @"{0}{3}.{1:D3}{2}";
                    break;
                default:
                    break;
            }
            // Slot 000 is filled only by the first backup and never moves. Later backups rotate
            // through slots 001 to 010.
            if (File.Exists(makeBackupFileName(filename, 0, format)))
            {
                // Delete the oldest backup, shift the others up by one and
                // then copy the file into the first numbered slot (.001)
                if (File.Exists(makeBackupFileName(filename, MAXIMUM_BACKUPS, format)))
                    File.Delete(makeBackupFileName(filename, MAXIMUM_BACKUPS, format));
                // Goes downward so each move targets a slot that was just vacated or deleted.
                // File.Move throws if the destination exists, so an upward pass would fail. With
                // slots 001 and 002 present, 002 moves to 003, then 001 moves to 002, and the file
                // is copied to 001.
                for (int i = MAXIMUM_BACKUPS - 1; i > 0; --i)
                    if (File.Exists(makeBackupFileName(filename, i, format)))
                        File.Move(makeBackupFileName(filename, i, format), makeBackupFileName(filename, i + 1, format));
                File.Copy(filename, makeBackupFileName(filename, 1, format), true);
            }
            else
            {
                // Overwrites are allowed. An empty pattern from an unknown format gives an empty
                // name, which File.Copy rejects.
                File.Copy(filename, makeBackupFileName(filename, 0, format), true);
            }
        }

        /// <summary>
        /// Must use the same argument order as GetBackups so both produce the same names. For a
        /// bare file name, GetDirectoryName is empty and the result stays relative.
        /// </summary>
        private static string makeBackupFileName(string filename, int backupnum, string format)
        {
            return String.Format(format, new object[] { Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename)), backupnum, DSHelpers.BACKUP_SUFFIX, Path.GetExtension(filename) });
        }
        #endregion


        #region misc
        /// <summary>
        /// Trims each cell, so whitespace-only cells count as empty. A startcol at or past the end
        /// returns true.
        /// </summary>
        internal static bool IsColumnsEmpty(this string[] columns, int startcol) {
            for (int t = startcol; t < columns.Length; ++t)
                if (!string.IsNullOrEmpty(columns[t].Trim()))
                    return false;
            return true;
        }
        #endregion
    }

    public static class ExFontInfoColl
    {
        /// <summary>
        /// The cache key is the name and size text joined together, e.g. "Arial" and "12" give
        /// "Arial12". The size must parse as an int, or the call throws before anything is added.
        /// </summary>
        public static FontCalc AddOrGet(this FontInfoColl fc, string fnm, string fsz)
        {
            string fnt = fnm + fsz;
            if (!fc.ContainsKey(fnt))
            {
                var o = new Forms.FontCalcTTF(fnt, fnm, int.Parse(fsz));
                fc.Add(fnm + fsz, o);
                return o;
            }
            return fc[fnt];
        }
    }

    /// <summary>
    /// Abstract base for project objects. Subclasses provide the connection bookkeeping for
    /// terminologies and translation memory.
    /// </summary>
    public abstract class ProjectPropsBase : ProjectIF {
        protected internal TranslationMemoryIF tm__;

        public abstract bool AddTerminologyConnection(TerminologyIF terminology);

        public abstract bool RemoveTerminologyConnection(string name, DictionaryType type);
        /// <summary>
        /// Forwards the object's NameFull and Type to the abstract name-based overload.
        /// </summary>
        public bool RemoveTerminologyConnection(TerminologyIF terminology) => RemoveTerminologyConnection(terminology.NameFull, terminology.Type);
        
        public abstract void AddTranslationMemoryConnection(TranslationMemoryIF tm);
        
        public abstract void RemoveTranslationMemoryConnection(TranslationMemoryIF tm);
        
        public abstract TranslationMemoryIF GetConnectedTranslationMemory();
        
        public abstract bool CanConTrm { get; }
        
        public abstract TermiCollIF GetConnectedTerminologies();
    }

    public class IniObjectXML : IniObject {
        private readonly System.Xml.XmlNode iniNode;

        /// <summary>
        /// Loads every inientry of every inisection into Sections. A section is created only when
        /// it has at least one entry. A repeated entry name in one section makes Dictionary.Add
        /// throw, and a missing name attribute throws as well.
        /// </summary>
        public IniObjectXML(System.Xml.XmlNode node) {
            iniNode = node;
            foreach (System.Xml.XmlNode inisection in node.SelectNodes("inisection")) {
                string sectionname = inisection.Attributes["name"].Value;
                foreach (System.Xml.XmlNode inientry in inisection.SelectNodes("inientry")) {
                    if (!Sections.ContainsKey(sectionname)) Sections.Add(sectionname, new Dictionary<string, string>());
                    // Takes the first child node's Value when there is a child, otherwise
                    // InnerText.
                    Sections[sectionname].Add(inientry.Attributes["name"].Value, inientry.FirstChild != null ? inientry.FirstChild.Value : inientry.InnerText);
                }
            }
        }

        /// <summary>
        /// XPath 1.0 literals have no escape character, so the code uses single quotes when
        /// possible, then double quotes, and otherwise concat. For example, it's "a" becomes
        /// concat('it',"'",'s "a"').
        /// </summary>
        private static string XPathLiteral(string s) {
            if (!s.Contains("'")) return "'" + s + "'";
            if (!s.Contains("\"")) return "\"" + s + "\"";
            return "concat('" + s.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Updates or appends elements in the owning XmlDocument only; nothing here writes that
        /// document out. XML sections and entries with no key in Sections are left as they are.
        /// </summary>
        public override void Save(bool quoted) {
            foreach (KeyValuePair<string, Dictionary<string, string>> section in Sections) {
                // Looks up the section element by its name attribute, using the quoted literal so
                // names with quotes still match. If none exists, a new element is created and
                // appended below.
                System.Xml.XmlNode sectionnode = iniNode.SelectSingleNode(Resources.S.exFmt("inisection[@name={0}]", new[] { XPathLiteral(section.Key) }));
                if (sectionnode == null) {
                    sectionnode = iniNode.OwnerDocument.CreateElement("inisection");
                    sectionnode.Attributes.Append(iniNode.OwnerDocument.CreateAttribute("name")).Value = section.Key;
                    iniNode.AppendChild(sectionnode);
                }
                foreach (KeyValuePair<string, string> inientry in section.Value) {
                    System.Xml.XmlNode entrynode = sectionnode.SelectSingleNode(Resources.S.exFmt("inientry[@name={0}]", new[] { XPathLiteral(inientry.Key) }));
                    if (entrynode == null) {
                        entrynode = iniNode.OwnerDocument.CreateElement("inientry");
                        entrynode.Attributes.Append(iniNode.OwnerDocument.CreateAttribute("name")).Value = inientry.Key;
                        sectionnode.AppendChild(entrynode);
                    }
                    // Replaces any existing content of the entry with the value as text.
                    entrynode.InnerText = inientry.Value;
                }
            }
        }
    }
}
