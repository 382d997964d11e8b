/*
 * Interns strings. The first request stores the string, and any later equal string returns that
 * first stored instance.
 */
using System.Collections.Generic;

namespace Telvinia.Component
{
public class StringPool
{

	public static readonly StringPool I = new StringPool();

    public StringPool() { }

	private readonly SortedDictionary<string, string> all = new SortedDictionary<string, string>();

	public string this[string s]
	{
		get {
            // A null key makes SortedDictionary throw ArgumentNullException.
            if (all.ContainsKey(s))
                return all[s];
            else
            {
                all.Add(s, s);
                return s;
            }
        }
	}
}
}
