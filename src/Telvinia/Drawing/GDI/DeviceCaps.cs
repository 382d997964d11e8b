namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// The index of the device capability GetDeviceCaps returns (Win32 GetDeviceCaps nIndex).
    /// </summary>
    public enum DeviceCaps
    {
    }
}
