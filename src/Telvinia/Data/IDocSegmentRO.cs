/*
 * Read-only view of a document span: offsets, ID, emptiness tests and overlap checks, plus Select,
 * Reset and a Changed event.
 */
using System;

namespace  Telvinia.Data {
    public interface IDocSegmentRO : IComparable {
        Base.DocPosAbsRO StartPos { get; }

        Base.DocPosAbsRO StopPos { get; }


        int Start { get; }


        int Stop { get; }

        int ID { get; }


        int Length { get; }

        bool NotEmpty { get; }

        bool Empty { get; }

        event EventHandler Changed;

        void Select(int offset, int length);
        void Reset();

        bool Intersects(IDocSegmentRO seg);
        bool Intersects(int start, int stop);
    }
}
