/*
 * Declares the contract for a collection of terminologies with a selected name, add and remove by
 * instance, and connect and disconnect calls.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public interface TermiCollIF
    {
        List<TerminologyIF> DB { get; }
        List<TerminologyIF> All { get; }
        int Count { get; }
        string SelectedName { get; set; }

        bool Add(TerminologyIF t);
        bool Remove(TerminologyIF t);
        void Clear();

        bool hasAnyTermi { get; }
        bool hasSelected { get; }
        TerminologyIF Selected { get; }

        void Connect(TerminologyIF t);
        void DisConnect(TerminologyIF t);
    }
}
