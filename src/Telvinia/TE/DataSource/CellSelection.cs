namespace Telvinia.TE.DataSource
{
    /// <summary>A cell a worker reports as its progress: the row id and the column index.</summary>
    public class CellSelection
    {
        public CellSelection(object id, int column)
        {
            this.id = id;
            this.column = column;
        }

        public object id { get; }
        public int column { get; }
    }
}
