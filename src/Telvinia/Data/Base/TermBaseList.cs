/*
 * A sorted list keyed by terms, ordered by TermComparer whether it starts empty or from an
 * existing dictionary.
 */
namespace Telvinia.Data.Base {

    using System.Collections.Generic;
    using Telvinia.Component;

    using TBaseComp = System.Collections.Generic.SortedList<TrmIF, object>;

    public class TermBaseList : TBaseComp{
        public TermBaseList() : base(new TermComparer()) {}
        public TermBaseList(IDictionary<TrmIF, object> trms) : base(trms, new TermComparer()) {}
    }
}
