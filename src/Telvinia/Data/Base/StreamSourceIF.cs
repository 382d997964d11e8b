/*
 * Defines a readable stream set that is also a DocIF. It reads per named sub-stream with getCurr,
 * PopByte and isEOF. It reads up to a byte or byte sequence with readuntil, and it maps keys to
 * full keys.
 */
using System.Collections.Generic;
namespace Telvinia.Data.Base
{
    public interface StreamSourceIF : StreamIF, DocIF
    {
        CharSourceIF CreCharSource();
        List<string> FullKeys { get; }
        string getFullKey(string k);
        string wrkpth { get; }
        /// <summary>
        /// useCurr defaults to true and uselast defaults to false in both overloads.
        /// </summary>
        List<byte> readuntil(string sub, byte[] bs, bool useCurr = true, bool uselast = false);
        List<byte> readuntil(string sub, byte b, bool useCurr = true, bool uselast = false);
        byte getCurr(string sub);
        byte PopByte(string sub);
        bool isEOF(string sub);
    }
}
