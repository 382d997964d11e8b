using System;

namespace Telvinia.Component
{
    /// <summary>What a background job gets to work with: its worker (also its progress sink) and a slot for its result.</summary>
    public class WorkArgs
    {
        private readonly Func<BGW> getBW;

        public WorkArgs(Func<BGW> getBW)
        {
            this.getBW = getBW;
        }

        public BGW bw => getBW();

        public PrgSinkIF ps => (PrgSinkIF)bw ?? PrgSinkDummy.I;

        public object Result { get; set; }
    }
}
