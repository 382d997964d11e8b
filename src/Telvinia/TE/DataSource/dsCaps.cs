using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>What a file data source is: its application, file type and the most cultures it holds.</summary>
    public class dsCaps
    {
        public dsCaps(ApplicationType app, FileType file, int maxculs)
        {
            this.app = app;
            this.file = file;
            this.maxculs = maxculs;
        }

        public ApplicationType app { get; }
        public FileType file { get; }
        public int maxculs { get; }
    }
}
