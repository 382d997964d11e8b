namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// What a TIA export says about one text field (&lt;field ref="n" /&gt;): its type, tag name and length.
    /// </summary>
    public class TIATagParserResult
    {
        public TIATagParserResult(string type, string name, int len)
        {
            Type = type;
            Name = name;
            Len = len;
        }

        public string Type { get; private set; }
        public string Name { get; private set; }
        public int Len { get; private set; }

        public bool hasType => !string.IsNullOrEmpty(Type);
        public bool hasName => !string.IsNullOrEmpty(Name);
        public bool hasLen => Len >= 0;
    }
}
