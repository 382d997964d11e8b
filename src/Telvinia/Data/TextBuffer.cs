/*
 * Holds editable text as a character array and swaps in a freshly built array on each insert or
 * remove instead of shifting in place. Text reads or replaces the whole content and stores null as
 * empty. GetText reads a slice that is clamped to the end.
 */
using System;

namespace Telvinia.Data {
    [Serializable]
    public class TextBuffer : TextBufferIF {

        private char[] buffer = String.Empty.ToCharArray();

        public TextBuffer() {

        }

        public string Text {
            get {
                return new string(buffer);
            }
            set {
                if(value == null)
                    value = String.Empty;
                buffer = value.ToCharArray();
            }
        }

        public int Length => buffer.Length;

        public void Insert(int pos, string text) {
            if(text == null || text.Length == 0)
                return;
            // Copies the prefix, then the inserted text, then the suffix, so "abcd" with Insert(2,
            // "XY") becomes "abXYcd".
            char[] nbuffer = new char[buffer.Length + text.Length];
            if(pos != 0)
                Array.Copy(buffer, 0, nbuffer, 0, pos);
            Array.Copy(text.ToCharArray(), 0, nbuffer, pos, text.Length);
            Array.Copy(buffer, pos, nbuffer, pos + text.Length, buffer.Length - pos);
            buffer = nbuffer;
        }

        public void Remove(int pos, int length) {
            if(length == 0)
                return;
            // Copies what lies before and after the removed range, so "abcdef" with Remove(1, 2)
            // becomes "adef".
            char[] nbuffer = new char[buffer.Length - length];
            if(pos != 0)
                Array.Copy(buffer, 0, nbuffer, 0, pos);
            Array.Copy(buffer, pos + length, nbuffer, pos, buffer.Length - pos - length);
            buffer = nbuffer;
        }

        public void Replace(int pos, char ch) {
            buffer[pos] = ch;
        }

        public String GetText(int pos, int length) {
            // Cuts the slice at the buffer end. With Length 5, pos 3 and length 10, the result
            // holds 2 characters.
            if(pos + length > Length)
                length = Length - pos;
            return new string(buffer, pos, length);
        }

        #region Object
        public override string ToString() {
            return Text;
        }

        #endregion Object

        #region Clone
        public TextBufferIF Clone() {
            // The clone gets its own array, so a later Replace on either buffer does not show in
            // the other.
            TextBuffer n = new TextBuffer { buffer = new char[buffer.Length] };
            buffer.CopyTo(n.buffer, 0);
            return n;
        }
        
        public void Clear() {
            Text = "";
        }


        #endregion Clone

    }
}
