namespace Telvinia.TE.DataSource
{
    /// <summary>What a file data source can do: add records, change fonts, WinCC tags, context information.</summary>
    public class dsCans
    {
        public dsCans(bool canadd, bool canfont, bool wincc, bool context)
        {
            this.canadd = canadd;
            this.canfont = canfont;
            this.wincc = wincc;
            this.context = context;
        }

        public bool canadd { get; }
        public bool canfont { get; }
        public bool wincc { get; }
        public bool context { get; }
    }
}
