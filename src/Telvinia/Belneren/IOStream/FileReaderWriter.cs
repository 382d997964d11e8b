/*
 * Reads and writes text lines and CSV records byte by byte on an existing file, in the encoding
 * detected when the file is opened. ReadLine decodes UCS-2 little or big endian or UTF8 and throws
 * for anything else. ReadCSVLine builds on it and joins lines until the quotes balance, and
 * GetSeparator rewinds and samples those records. WriteLine uses the same byte layouts, and all
 * calls share one stream position.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Telvinia.Belneren.IOStream
{
    public class FileReaderWriter: FileStream
    {
        public bool IsReadOnly { get; }

        /// <summary>
        /// FileMode.Open requires the file to exist; read-only opens with Read access, otherwise
        /// ReadWrite, and other handles may only read.
        /// </summary>
        public FileReaderWriter(string filename, bool isreadonly) : base(filename, FileMode.Open, isreadonly ? FileAccess.Read : FileAccess.ReadWrite, FileShare.Read)
        {
            IsEmpty = false;
            IsReadOnly = isreadonly;

            FileEncoding = Telvinia.Component.ExStream.getEncoding(this);
            // The file counts as empty when its length is no more than the encToLen entry for its
            // encoding.
            IsEmpty = (Length <= Telvinia.Component.ExStream.encToLen[FileEncoding]);
        }

        public bool IsEmpty { get ; private set; }
        public FileEncoding FileEncoding { get; }
        private int CountChar(String line, Char c)
        {
            var count = 0;
            foreach (var ch in line)
                if (ch == c)
                    count++;
            return count;
        }

        /// <summary>
        /// A '"' toggles the quoted state, so the ';' inside "a;b" is not counted; the quote
        /// characters themselves are never counted.
        /// </summary>
        private int CountNonQuotedChars(String line, Char c)
        {
            var count = 0;
            var quoted = false;
            foreach (var ch in line)
            {
                if (ch=='"')
                    quoted = !quoted;
                else if(ch==c && !quoted)
                    count ++;
            }
            return count;
        }

        public string ReadLine()
        {
            bool eof = false;
            int ch = 0;
            int ch2 = 0;

            StringBuilder sb = new StringBuilder();
            if (FileEncoding == FileEncoding.UCS2LittleEndian)
            {
                // Stops after the code unit 10,0 (line feed) has been appended; each pair becomes
                // ch + ch2*256, e.g. 0x41,0x00 gives 'A'.
                while (ch != 10 || ch2 != 0)
                {
                    ch = ReadByte();
                    ch2 = ReadByte();
                    if (ch == -1 || ch2 == -1)
                    {
                        eof = true;
                        break;
                    }
                    sb.Append(Convert.ToChar(ch + ch2 * 256));
                }
            }
            else if (FileEncoding == FileEncoding.UCS2BigEndian)
            {
                while (ch != 0 || ch2 != 10)
                {
                    ch = ReadByte();
                    ch2 = ReadByte();
                    if (ch == -1 || ch2 == -1)
                    {
                        eof = true;
                        break;
                    }
                    sb.Append(Convert.ToChar(ch * 256 + ch2));
                }
            }
            else if (FileEncoding == FileEncoding.UTF8)
            {
                while (ch != 10)
                {
                    ch = ReadByte();
                    if (ch == -1)
                    {
                        eof = true;
                        break;
                    }
                    // Each byte becomes the char with that code, with no multi-byte decoding.
                    sb.Append(Convert.ToChar(ch));
                }
            }
            else
                throw new NotImplementedException();

            // Null only when end of file is reached with nothing read; a last line without a line
            // feed is still returned.
            if (sb.Length == 0 & eof)
                  return null;

            // Strips the trailing LF and any CR before it, so lines ending in CRLF or LF come back
            // alike.
            return sb.ToString().TrimEnd("\r\n".ToCharArray());
        }

        public string ReadCSVLine()
        {
            return ReadCSVLine(false);
        }

        public string ReadCSVLine(bool ignore_quotes)
        {
            StringBuilder sb = new StringBuilder();
            var part = ReadLine();
            if (part == null) return null;
            sb = sb.Append(part);
            if (ignore_quotes)
                return sb.ToString();

            // An odd quote count means a quoted field runs past the line break: 'a,"b' (1) plus
            // the next line 'c",d' (1) gives 2 and stops. Lines are rejoined with CRLF because
            // ReadLine removed it.
            var quotes = CountChar(sb.ToString(), '"');
            while ((quotes % 2) != 0)
            {
                part = ReadLine();
                if (part == null)
                    throw new IOException("CSV Format is broken. Reading aborted.");
                quotes += CountChar(part, '"');
                sb = sb.Append("\r\n" + part);
            }
            return sb.ToString();
        }

        public char GetSeparator(int skipline = 3)
        {
            var cnt_semi = 0;
            var cnt_col = 0;
            var i = 0;

            Seek(0, SeekOrigin.Begin);
            // Reads at most 500 records and ignores the first skipline of them (3 by default).
            for (; i < 500; i++)    //safeguard in case separator could not be found
            {
                string line = ReadCSVLine();
                if (line == null) break;
                if (i >= skipline)
                {
                    cnt_semi += CountNonQuotedChars(line, ';');
                    cnt_col += CountNonQuotedChars(line, ',');
                }
            }

            // Ties, including a file with neither character, choose ';'. The stream is left
            // positioned after the last record read.
            if (cnt_col > cnt_semi)
                return ',';
            return ';';
        }

        public void WriteLine(String s)
        { 
            if (IsReadOnly)
                throw new InvalidOperationException("File is readonly");
            foreach (char ch in s)
            {
                if (FileEncoding == FileEncoding.UCS2LittleEndian)
                {
                    WriteByte(Convert.ToByte(ch & 255));
                    // Low byte first, e.g. 'é' (233) writes 233 then 0; the big-endian branch
                    // reverses the order.
                    WriteByte(Convert.ToByte(ch / 256));
                }
                else if (FileEncoding == FileEncoding.UCS2BigEndian)
                {
                    WriteByte(Convert.ToByte(ch / 256));
                    WriteByte(Convert.ToByte(ch & 255));
                }
                else
                {
                    // Any char above 255 makes Convert.ToByte throw OverflowException, after the
                    // earlier chars of the line were already written.
                    WriteByte(Convert.ToByte(ch));
                }
            }
            if (FileEncoding == FileEncoding.UCS2LittleEndian)
            {
                WriteByte(13);
                WriteByte(0);
                WriteByte(10);
                WriteByte(0);
            }
            else if (FileEncoding == FileEncoding.UCS2BigEndian)
            {
                WriteByte(0);
                WriteByte(13);
                WriteByte(0);
                WriteByte(10);
            }
            else
            {
                WriteByte(13);
                WriteByte(10);
            }
            IsEmpty = false;
        }

        public void WriteBytes(IEnumerable<byte> bs)
        {
            // Writes raw bytes with no encoding conversion and no line ending, through the
            // exForEach extension.
            bs.exForEach(p => WriteByte(p));
        }
        
    }
}
