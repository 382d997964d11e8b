/*
 * Names the Win32 clipboard messages and WM_USER, where private message numbers begin.
 */
namespace Telvinia.Component
{
    /// <summary>Win32 window messages (WM_*).</summary>
    public enum WindowsMessages
    {
        CUT = 0x0300,
        COPY = 0x0301,
        PASTE = 0x0302,
        CLEAR = 0x0303,
        USER = 0x0400,
    }
}
