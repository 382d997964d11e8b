/*
 * Platform-invoke entry points of the native compression library. Callers first ask a Calc
 * function for an output buffer size, then pass that size by ref to CompressData or
 * DecompressData, which return false on failure and leave the produced length in it.
 */
using System.Runtime.InteropServices;


namespace Telvinia.Belneren.IOStream
{
    public sealed class CompressionWrappers
    {
        [DllImport("Telvinia.IO.Compression.dll")]
        public static extern uint CalcCompressSize([In, Out]byte[] buf, uint size);

        [DllImport("Telvinia.IO.Compression.dll")]
        public static extern uint CalcDecompressSize([In, Out]byte[] buf, uint size);

        [DllImport("Telvinia.IO.Compression.dll")]
        public static extern bool CompressData([In, Out]byte[] inbuf, uint insize, [In, Out]byte[] outbuf, ref uint outsize);

        [DllImport("Telvinia.IO.Compression.dll")]
        public static extern bool DecompressData([In, Out]byte[] inbuf, uint insize, [In, Out]byte[] outbuf, ref uint outsize);
    }
}
