namespace Telvinia.UIForms
{
    /// <summary>
    /// A panel shown in a dialog (WinDialogTE): the dialog closes with OK only while Valid is true.
    /// </summary>
    public interface FrmBaseIF
    {
        bool Valid { get; }
    }
}
