/*
 * Lists the methods Pixel, Relative and Absolute. Pixel is 0 and is the default.
 */
namespace Telvinia.Data.Base
{
    public enum LenBelnerenMethod
    {
        Pixel, Relative, Absolute
    }
}
