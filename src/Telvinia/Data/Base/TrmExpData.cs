/*
 * Carries the settings of one command-line export; the constructors set every value, and nothing
 * outside the class can change them afterwards.
 */
namespace Telvinia.Data.Base
{
    /// <summary>what a command line export (CACmd) of a terminology or TM needs: files, DB, login, masquerade user, cultures</summary>
    public class TrmExpData
    {
        public TrmExpData(string logFile, string tgtFile, FullDBAddress dbAddress, Creds creds, string masqUser, CulPair cp)
        {
            LogFile = logFile;
            TgtFile = tgtFile;
            DBAddress = dbAddress;
            PGCredentials = creds;
            MasqUser = masqUser;
            this.cp = cp;
        }

        /// <summary>
        /// This is the shortcut for a single-culture export. The address joins dbname with the
        /// server port of dba, the credentials come from dba.crd, and the target culture of the
        /// pair is Cul.InvariantCulture.
        /// </summary>
        public TrmExpData(string logFile, string tgtFile, DBAccess dba, string dbname, string masqUser, Cul src)
            : this(logFile, tgtFile, new FullDBAddress(dbname, dba.Serverport), dba.crd, masqUser, new CulPair(src, Cul.InvariantCulture))
        {
        }

        public string LogFile { get; private set; }
        public string TgtFile { get; private set; }
        public FullDBAddress DBAddress { get; private set; }
        public Creds PGCredentials { get; private set; }
        public string MasqUser { get; private set; }
        public CulPair cp { get; private set; }
    }
}
