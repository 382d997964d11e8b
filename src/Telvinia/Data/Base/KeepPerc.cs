/*
 * Chooses between min and max. min is 0, so it is the default.
 */
namespace Telvinia.Data.Base
{
    public enum KeepPerc
    {
        min, max
    }
}
