using System.IO;

namespace Telvinia.Component
{
    public static class ExBGW
    {
        /// <summary>Progress in percent of a file read so far.</summary>
        public static void reportFS(this PrgSinkIF ps, FileStream fs)
        {
            if (ps.Max != 100)
                ps.Reset(null, 100);
            ps.Index = fs.Length > 0 ? (int)(100 * fs.Position / fs.Length) : 100;
        }
    }
}
