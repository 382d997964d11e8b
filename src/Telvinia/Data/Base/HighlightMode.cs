/*
 * Lists highlight modes. Comparative is 0, so it is the default value.
 */
namespace Telvinia.Data.Base
{
    public enum HighlightMode
    {
        Comparative, Absolute, LengthInfo
    }
}
