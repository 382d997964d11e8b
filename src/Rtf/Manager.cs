/*
 * Registry that deduplicates table entries: an entry that CompareTo finds equal to one already
 * listed is counted, not added, and each entry's index in the list is its RTF table number.
 */
using System.Collections.Generic;

namespace Rtf
{
    public class Manager<T> where T : BaseElement, IManageableEntry
    {
        internal IList<T> list = new List<T>() { };

        /// <summary>
        /// Returns the index of the first listed entry whose CompareTo(f) is 0 and bumps its Count.
        /// Otherwise it appends f with Count 1 and EntryID set to its index. E.g. registering Red,
        /// Blue, Red returns 0, 1, 0 and leaves two entries, Red with Count 2.
        /// </summary>
        public int registerByHandle(T f)
        {
            T cand;
            int idx;
            for (cand = default(T), idx = 0;
                    idx < list.Count;
                    idx++)
            {
                if (list[idx].CompareTo(f) == 0)
                {
                    cand = list[idx];
                    break;
                }
            }
            idx = cand == default(T) ? int.MinValue : list.IndexOf(cand);
            if (idx > -1)
            {
                if (f != null)  // or writing a constructor that excludes this case??
                {
                    list[idx].Count++;
                }
                return idx;
            }

            list.Add(f);
            if (f != null)
            {
                f.Count = 1;
                f.EntryID = list.Count - 1;
            }
            return list.Count - 1;
        }

        /// <summary>
        /// Returns the stored instance, which for a duplicate is the earlier entry rather than f;
        /// that earlier entry's EntryID is the one that gets written.
        /// </summary>
        public T registerByRef(T f)
        {
            int i = registerByHandle(f);
            return list[i];
        }
    }
}
