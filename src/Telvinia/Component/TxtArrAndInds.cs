/*
 * Holders that pair text with positions: abs is an absolute index and rel a relative one.
 * TxtArrAndInds carries an array of strings with its absolute start and its length.
 */
namespace Telvinia.Component
{
	public class TxtAndIndsWithRel
    {
		public int rel { get; protected set;} // Relativ
        public int abs { get; protected set;} // Absolut
		public string txt { get; protected set;}

		public TxtAndIndsWithRel(string txt, int rel, int abs)
		{
			this.txt = txt;
			this.rel = rel;
            this.abs = abs;
		}
    }

	public class TxtAndInds
	{
		public int abs { get; protected set; } // Absolut
		public string txt { get; protected set; }

		public TxtAndInds(string txt, int abs)
		{
			this.txt = txt;
			this.abs = abs;
		}
	}

	public class TxtArrAndInds
	{
		public string[] txt { get; protected set; }
		public int strt { get; protected set; } // Absolut
		public int lngt { get; protected set; }

		public TxtArrAndInds(string[] txt, int strt, int lngt)
		{
			this.txt = txt;
			this.strt = strt;
			this.lngt = lngt;
			// lngt is expected to equal txt.Length. A mismatch is reported to ErrHnd.MARK, but
			// construction still completes. A null txt throws only after all three properties are
			// set.
			if (txt.Length != lngt) ErrHnd.MARK();
		}
	}
}
