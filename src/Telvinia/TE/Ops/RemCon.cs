/*
 * Disposable type that ActionAbs wraps around deleting and writing the output file. It takes a
 * share path and optional credentials, defaulting to the static CredsFile. Both constructors and
 * Dispose have empty bodies, so share and error stay null.
 */
using Telvinia.Data.Base;
using System;

namespace Telvinia.TE.Ops
{
    public class RemCon : IDisposable
    {
        public const string tetUN = "fileuser";
        public const string tetPW = "<password>";
        public const string tetransferIP = @"\\203.0.113.8\te-transfer";
        public const string tetransferX = @"X:";
        public const string tetransferWINS = @"\\fileserver.example\te-transfer";
        public const string tetransfer = @"\\203.0.113.8\te-transfer";
        public const string logs = @"\\203.0.113.8\te-transfer\90_Logs\hcrtest.txt";
        public string error { get; private set; }
        public string share { get; private set; }
        static public readonly Creds CredsFile = new Creds("fileuser", "<password>");
        public RemCon(string share): this(share, CredsFile)
        {
        }
        public RemCon(string share, Creds cr)
        {
        }

        public void Dispose()
        {
        }
    }
}
