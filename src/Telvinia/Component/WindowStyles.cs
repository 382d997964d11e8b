namespace Telvinia.Component
{
    /// <summary>Win32 window styles (WS_*, WS_EX_*).</summary>
    public enum WindowStyles
    {
        WS_EX_CLIENTEDGE = 0x00000200,
        WS_BORDER = 0x00800000,
    }
}
