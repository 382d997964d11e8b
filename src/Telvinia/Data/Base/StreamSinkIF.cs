/*
 * Defines a writable stream set. It writes a single byte or a byte array into a named sub-stream.
 * It copies from another stream dictionary through a FileMapperIF. It can create a StreamSourceIF
 * or a CharSinkIF for an Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telvinia.Component;
namespace Telvinia.Data.Base
{
    public interface StreamSinkIF : StreamIF, IDisposable
    {
        StreamSourceIF CreateSrc();
        CharSinkIF CreCharSink(Encoding e);
        void copyfrom(Dictionary<string, System.IO.Stream> ss, FileMapperIF fm, PrgSinkIF ps);
        void Write(string sub, byte b);
        void Write(string sub, byte[] bs);
    }
}
