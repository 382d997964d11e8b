/*
 * Defines a minimal document with a settable SrcData Src. The delegate HookEv<T> and the interface
 * StreamSourceIF both build on it.
 */
namespace Telvinia.Data.Base
{
    public interface DocIF
    {
        SrcData Src { get; set; }
    }
}
