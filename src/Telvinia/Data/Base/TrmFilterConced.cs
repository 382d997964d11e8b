/*
 * Rejects a source term whose comparison string covers any match recorded at 100 in the relation
 * match collection, and accepts it otherwise.
 */
namespace Telvinia.Data.Base
{
	public class TrmFilterConced : TrmFilterIF
	{
		private readonly RelMatchCollIF col;

		public TrmFilterConced(RelMatchCollIF col)
		{
			this.col = col;
		}
		public bool TestSrc(TrmIF trm)
		{
			var s =trm.getCompStr();
            foreach (var e in col.All)
            {
                // Only entries whose PrcMaxNrm is exactly 100 are inspected, and one covered match
                // is enough to return false.
                if (e.Src.PrcMaxNrm == 100)
                    foreach (var f in e.Src[100])
						if (s.Covers(f.tb))
							return false;
            }

			return true;
		}
	}
}
