/*
 * One document line as laid out for drawing: pieces of text in one format and field images, side by
 * side from x = 0, and (when measured) the x of every column boundary, images counting one column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Telvinia.Data.Base;

namespace Telvinia.Drawing.Text
{
    internal sealed class LineLayout
    {
        internal sealed class Piece
        {
            internal int Column;
            internal int Length;
            /// <summary>The text as drawn (masked); null for an image.</summary>
            internal string Text;
            internal FieldImageIF Image;
            internal Font Font;
            internal Color Fore;
            internal Color Back;
            internal int X;
            internal int Width;
        }

        /// <summary>The line's text without its images.</summary>
        internal string Text;
        internal List<Piece> Pieces = new List<Piece>();
        /// <summary>x of each column boundary (columns + 1 entries), or null when not measured.</summary>
        internal int[] Xs;
        /// <summary>Number of columns: characters and images.</summary>
        internal int Columns;
        /// <summary>Width of the columns; Size.Width adds what is drawn after them (a line-feed mark).</summary>
        internal int Width;
        internal Size Size;

        /// <summary>
        /// The column whose boundary lies nearest to x.
        /// </summary>
        internal int ColumnAt(int x)
        {
            int best = 0;
            for (int c = 1; c <= Columns; c++)
                if (Math.Abs(Xs[c] - x) < Math.Abs(Xs[best] - x))
                    best = c;
            return best;
        }

        /// <summary>
        /// The column of text index t of the line (images before it counted), or Columns past the end.
        /// </summary>
        internal int ColumnOfText(int t)
        {
            foreach (Piece p in Pieces)
                if (p.Image == null && p.Length > 0)
                {
                    if (t < p.Length)
                        return p.Column + Math.Max(t, 0);
                    t -= p.Length;
                }
            return Columns;
        }

        internal Piece PieceAt(int x)
        {
            foreach (Piece p in Pieces)
                if (x >= p.X && x < p.X + p.Width)
                    return p;
            return null;
        }
    }
}
