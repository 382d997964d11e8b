namespace Telvinia.Data.Base
{
    /// <summary>an item of a selection box: the value and the text shown for it</summary>
    public class BrabevioItem<T>
    {
        public BrabevioItem(T val, string txt)
        {
            Val = val;
            Txt = txt;
        }

        public T Val { get; private set; }
        public string Txt { get; private set; }

        public override string ToString() { return Txt; }
    }
}
