using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE
{
    /// <summary>Model of the login dialog: server and credentials entered, the error to show, and the login itself.</summary>
    public interface FmrLoginModelIF
    {
        string LoginError { set; }
        ServerPort ServerPort { get; }
        Creds Creds { get; set; }
        TEMasterDBIF Show();
    }
}
