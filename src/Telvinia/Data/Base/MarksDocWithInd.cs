namespace Telvinia.Data.Base
{
    /// <summary>the marks of a segment together with the grid column it is shown in</summary>
    public class MarksDocWithInd
    {
        public MarksDocWithInd(int index, MarksDoc marks)
        {
            Index = index;
            Marks = marks;
        }

        public int Index { get; private set; }
        public MarksDoc Marks { get; private set; }
    }
}
