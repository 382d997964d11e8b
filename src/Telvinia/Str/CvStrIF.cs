namespace Telvinia.Str
{
    /// <summary>
    /// umkehrbare Umwandlung eines Strings: Vice hin, Vers zurueck
    /// </summary>
    public interface CvStrIF
    {
        string Vice(string d);
        string Vers(string d);
    }
}
