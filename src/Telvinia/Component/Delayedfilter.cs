/*
 * Filters items by case-insensitive substring match, scanning the current list when the new filter
 * extends the last one, else the full list.
 */
namespace Telvinia.Component
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  internal class Delayedfilter<T>
  {
    private readonly int timer;
    private readonly Func< List<T> > gFull;
    private readonly Func< List<T> > gCurr;
    private string last = string.Empty;
    public Delayedfilter(int timer, Func< List<T> > gFull, Func< List<T> > gCurr) {
      this.timer = timer;
      this.gFull = gFull;
      this.gCurr = gCurr;
    }

    public List<T> start(string filter) {
      string curr = filter.ToLower();
      // The initial empty last filter is a prefix of any non-empty text, so the first such call
      // scans the current list.
      List<T> ret = last.Length < curr.Length && curr.Substring(0,last.Length) == last ?
        this.filter(curr,gCurr()) :
        this.filter(curr,gFull());
      last = curr;
      return ret;
    }

    private List<T> filter(string t,List<T> candidates)
      =>
        candidates.Where( p=>p.ToString().ToLower().Contains(t) ).ToList()
    ;
  }
}
