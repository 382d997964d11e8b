/*
 * Lists import modes from LastChanged to Manual. LastChanged is 0 and is the default.
 */
namespace Telvinia.Data.Base
{
    public enum ImportModes
    {
        LastChanged, External, Internal, Manual
    }
}
