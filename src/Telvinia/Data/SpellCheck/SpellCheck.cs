/*
 * Wraps one native Hunspell dictionary for checking, suggesting, stemming and adding words at run
 * time. The constructor opens the dictionary and picks a .NET Encoding from the encoding the
 * dictionary declares. Every string sent to Hunspell is first re-encoded into that encoding's
 * bytes, one char per byte, and returned strings are decoded back. Words added through Add are
 * also kept in a list that SaveOwn writes and LoadOwn replays, while Ignore changes only the
 * native dictionary. Dispose frees the native handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Telvinia.Data.SpellCheck
{
    public class SpellCheck : IDisposable, SpellCheckIF
    {
        private readonly IntPtr context;

        /// <summary>
        /// True only while LoadOwn replays a file, so that Add does not raise WordAdded for loaded
        /// words.
        /// </summary>
        public bool loading { get; private set; }

        public event Action WordAdded;

        public event Action WordIgnored;

        private readonly List<string> ownwords = new List<string>();

        public SpellCheck(string dictfile, string afffile)
        {
            // The native call takes the affix file before the dictionary file, which is the
            // reverse of this constructor's parameter order.
            context = HunspellWrappers.hunspell_initialize(afffile, dictfile);
            string encodingName = Marshal.PtrToStringAnsi(HunspellWrappers.hunspell_get_dic_encoding(context)).ToLowerInvariant();
            switch (encodingName)
            {
                case "microsoft-cp1251":
                    encodingName = "windows-1251";
                    break;
                case "iscii-devanagari":
                    encodingName = "x-iscii-de";
                    break;
            }

            // Turns names such as "iso8859-1" into "iso-8859-1". Names that already start with
            // "iso-" are left alone.
            if (encodingName.StartsWith("iso") && !encodingName.StartsWith("iso-"))
            {
                encodingName = encodingName.Replace("iso", "iso-");
            }

            if (encodingName == "tis620-2533")
            {
                encodingName = "iso-8859-11";
            }

            // An unknown encoding name makes GetEncoding throw ArgumentException, and in that case
            // UTF-8 is used.
            try
            {
                Encoding = Encoding.GetEncoding(encodingName);
            }
            catch (ArgumentException)
            {
                Encoding = Encoding.UTF8;
            }
        }

        public Encoding Encoding { get; }

        public bool HasChanged { get; private set; }

        /// <summary>
        /// Each byte of the encoded text becomes one char with the same code, from 0 to 255. With
        /// UTF-8, for example, "é" gives the bytes C3 A9 and so becomes the two chars U+00C3
        /// U+00A9.
        /// </summary>
        private string ConvertFromUnicode(string text)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte b in Encoding.GetBytes(text))
            {
                stringBuilder = stringBuilder.Append(Convert.ToChar(b));
            }

            return stringBuilder.ToString();
        }

        private string ConvertToUnicode(string text)
        {
            if (text.Length == 0)
            {
                return "";
            }

            List<byte> bytes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                int code = Convert.ToInt32(text[i]);
                // A char above 255 cannot fit in a byte, so each one becomes '?' (63) before
                // decoding.
                if (code < 256)
                {
                    bytes.Add((byte)code);
                    continue;
                }

                bytes.Add(63);
            }

            string decoded = Encoding.GetString(bytes.ToArray());
            if (decoded.Length > 0 && decoded[decoded.Length - 1] == '\0')
            {
                decoded = decoded.Substring(0, decoded.Length - 1);
            }

            return decoded;
        }

        public bool Check(string s)
        {
            return HunspellWrappers.hunspell_spell(context, ConvertFromUnicode(s));
        }

        public List<string> Suggest(string s)
        {
            return StemSugg(s, stem: false);
        }

        public List<string> Stem(string s)
        {
            return StemSugg(s, stem: true);
        }

        public List<string> StemSugg(string s, bool stem)
        {
            List<string> list = new List<string>();
            s = ConvertFromUnicode(s);
            int num;
            IntPtr suggs;
            if (stem)
            {
                num = HunspellWrappers.hunspell_stem(context, s, out suggs);
            }
            else
            {
                num = HunspellWrappers.hunspell_suggest(context, s, out suggs);
            }

            // suggs points to num native string pointers, read at offsets of i times the pointer
            // size. Each string is copied out before the array is freed below.
            for (int i = 0; i < num; i++)
            {
                list.Add(ConvertToUnicode(Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(suggs, i * Marshal.SizeOf(typeof(IntPtr))))));
            }

            HunspellWrappers.hunspell_suggest_free(context, suggs, num);
            return list;
        }

        public void Add(string s)
        {
            // Exact duplicates are skipped, so a word is passed to Hunspell and saved only once.
            if (ownwords.Contains(s))
            {
                return;
            }

            HunspellWrappers.hunspell_add(context, ConvertFromUnicode(s));
            ownwords.Add(s);
            HasChanged = true;
            if (!loading)
            {
                OnWordAdded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unlike Add, the word is not recorded in ownwords, so SaveOwn does not write it and
        /// HasChanged is not set. WordIgnored is raised on every call.
        /// </summary>
        public void Ignore(string s)
        {
            HunspellWrappers.hunspell_add(context, ConvertFromUnicode(s));
            OnWordIgnored(EventArgs.Empty);
        }

        public void SaveOwn(string file)
        {
            // Replaces any existing file with one word per line, in the order the words were
            // added.
            StreamWriter streamWriter = new StreamWriter(file);
            foreach (string ownword in ownwords)
            {
                streamWriter.WriteLine(ownword);
            }

            streamWriter.Flush();
            streamWriter.Close();
        }

        public void LoadOwn(string file)
        {
            loading = true;
            try
            {
                StreamReader streamReader = new StreamReader(file);
                string text;
                while ((text = streamReader.ReadLine()) != null)
                {
                    Add(text);
                }

                streamReader.Close();
            }
            finally
            {
                // Reset in the finally block so that a read error does not leave WordAdded
                // suppressed for later Add calls.
                loading = false;
            }
        }

        protected virtual void OnWordAdded(EventArgs e)
        {
            this.WordAdded?.Invoke();
        }

        protected virtual void OnWordIgnored(EventArgs e)
        {
            this.WordIgnored?.Invoke();
        }

        public void Dispose()
        {
            HunspellWrappers.hunspell_uninitialize(context);
        }
    }
}
