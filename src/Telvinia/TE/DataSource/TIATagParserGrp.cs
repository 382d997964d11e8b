namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Reads the field columns of a TIA text export: "type:name[:length]", e.g. "Variable:HMI_Tag_1:10".
    /// An empty or unreadable cell gives null.
    /// </summary>
    public class TIATagParserGrp : TIATagParserIF
    {
        public static readonly TIATagParserGrp I = new TIATagParserGrp();

        public TIATagParserResult Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;

            string[] parts = s.Trim().Split(':');
            int len = -1;
            if (parts.Length > 3 || (parts.Length == 3 && !int.TryParse(parts[2].Trim(), out len)))
                return null;

            return new TIATagParserResult(parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : null, len);
        }
    }
}
