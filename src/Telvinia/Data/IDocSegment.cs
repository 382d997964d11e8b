/*
 * Writable segment contract that redeclares the read-only positions and offsets with setters,
 * hiding the getter-only members through new.
 */
using System;

namespace Telvinia.Data {
    public interface IDocSegment : IDocSegmentRO, IComparable {
        new Base.DocPosAbsRO StartPos { get; set; }

        new Base.DocPosAbsRO StopPos { get; set; }


        new int Start { get; set; }


        new int Stop { get; set; }


        new int Length { get; set; }
    }
}
