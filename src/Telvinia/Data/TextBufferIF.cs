/*
 * Contract for an editable character store: offset-based insert, remove, single-character replace
 * and slice reads, plus clearing and copying.
 */
using System;

namespace Telvinia.Data {
    public interface TextBufferIF {
        String Text {
            get;
        }

        void Remove(int off, int len);
        void Insert(int off, string s);

        String GetText(int off, int len);

        void Replace(int pos, char c);

        int Length { get; }

        void Clear();

        TextBufferIF Clone();
    }
}
