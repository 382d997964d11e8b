/*
 * Holds a row and column pair. ToString puts the column first, while Address uses column letters:
 * row 5, column 2 gives "2:5" and "B5".
 */
namespace Telvinia.Component
{
    public class RowCol
    {
        public RowCol() { }

        public RowCol(int row, int col)
        {
            this.col = col;
            this.row = row;
        }

        public int row { get; protected set; }

        public int col { get; protected set; }

        public override string ToString()
        {
            return ExString.exFmt("{0}:{1}", col, row);
        }

        public string Address { get { return ExString.exFmt("{0}{1}", ExXLX1.toColStr(col), row); } }
    }
}
