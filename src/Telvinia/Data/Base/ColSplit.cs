namespace Telvinia.Data.Base
{
    /// <summary>a column name "typ|culture" split into its parts; plain names have no culture</summary>
    public class ColSplit
    {
        public ColSplit(string colName)
        {
            var p = colName.Split(new[] { '|' }, 2);
            Typ = p[0];
            Cul = p.Length > 1 ? p[1] : null;
        }

        public string Typ { get; private set; }
        public string Cul { get; private set; }
        public bool hasCul { get { return Cul != null; } }

        public override string ToString() { return hasCul ? Typ + "|" + Cul : Typ; }
    }
}
