/*
 * Cache contract: lookup by row texts, key tests, adds, a duplicate count, and import from a raw
 * cache.
 */
namespace Telvinia.TE.DataSource {
	using System.Collections.Generic;

	using Telvinia.Data.Base;

	public interface TrnImpCacheIF {
		string find(FullRowTxts rowTxts);
		bool hasKey(string s);
		bool hasKey(TUIF tu);
		bool Add1(TUIF tu, bool hasDates);
		int duplicates {
			get;
		}
		void Import(TMRawCacheIF tm, List<Cul> usedTgts);
	}
}
