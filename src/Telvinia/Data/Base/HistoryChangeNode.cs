/*
 * Holds one column change within a transaction: its id, column, old value and new value.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
  public class HistoryChangeNode
  {
    public override string ToString () { return ExString.exFmt( "{1}@{0}: {2} -> {3}", this.ColFull, this.TrnID, this.OldValue, this.NewValue ) ; }

    /// <summary>
    /// The constructor takes the new value before the old one.
    /// </summary>
    public HistoryChangeNode ( object id, string col, object vn, object vo )
    {
      this.TrnID = id ;
      this.ColFull = col ;
      this.NewValue = vn ;
      this.OldValue = vo ;
    }

    public object TrnID { get ; private set ; }
    public string ColFull  { get ; private set ; }
    public object OldValue { get ; private set ; }
    public object NewValue { get ; private set ; }
  }
}
