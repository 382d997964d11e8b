/*
 * Holds terminologies in a sorted dictionary keyed by their full name, along with an optional
 * selected name. Add rejects a duplicate name and Remove rejects an item it does not hold, both by
 * throwing DataSourceException, and the list views are rebuilt from the dictionary on each read.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;
namespace
    Telvinia.Data.Base
{
public class TermiColl : TermiCollIF
{
    /// <summary>
    /// Keys are NameFull, so All and DB list terminologies in key order, and each call returns a
    /// new list.
    /// </summary>
    protected SortedDictionary<string, TerminologyIF> all { get; } = new SortedDictionary<string, TerminologyIF>();

    public TermiColl()
    {
    }
    public bool hasAnyTermi => all.Count > 0;
    public List<TerminologyIF> DB => all.Values.Where(p => p.Type == DictionaryType.PGTerm).ToList();
    public List<TerminologyIF> All => all.Values.ToList();

    public int Count => all.Count;

    /// <summary>
    /// Selected looks the name up in all, so a SelectedName that names no stored terminology makes
    /// the indexer throw KeyNotFoundException.
    /// </summary>
    public TerminologyIF Selected => hasSelected?all[SelectedName]:null;
    public bool hasSelected => SelectedName != null;
    public string SelectedName { get; set; }

    public virtual bool Add(TerminologyIF item)
    {
        if (all.ContainsKey(item.NameFull))
            throw new DataSourceException("Terminology already exists in the collection.");
        all.Add(item.NameFull, item);
        return true;
    }
    public virtual bool Remove(TerminologyIF item)
    {
        // Membership is checked against the stored values, but removal then goes by NameFull.
        if (!All.Contains(item))
            throw new DataSourceException("Terminology does not exist in the collection.");
        return all.Remove(item.NameFull);
    }
    public virtual void Clear()
    {
        all.Clear();
    }
    public virtual void Connect(TerminologyIF t)
    {
        throw new NotImplementedException();
    }

    public virtual void DisConnect(TerminologyIF t)
    {
        throw new NotImplementedException();
    }
}
}
