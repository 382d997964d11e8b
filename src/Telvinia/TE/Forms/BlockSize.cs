/*
 * Pairs a line index with a Size through mutable properties, with no checks on either value.
 */
using System.Drawing;


namespace Telvinia.TE.Forms
{
    internal class BlockSize
    {
        int _line;
        Size _size = Size.Empty;

        public BlockSize(int line, Size s)
        {
            _line = line;
            _size = s;
        }
        public int Line
        {
            get { return _line; }
            set { _line = value; }
        }
        public Size Size
        {
            get { return _size; }
            set { _size = value; }
        }

    }
}
