namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// A text range [StartIndex, EndIndex) in the cell of grid row Row and grid column Col
    /// </summary>
    public class GridPosition
    {
        public GridPosition() { }

        #region props
        public int Row { get; protected internal set; }
        public int Col { get; protected internal set; }
        public int StartIndex { get; protected internal set; }
        public int EndIndex { get; protected internal set; }
        #endregion
    } // public class GridPosition
}
