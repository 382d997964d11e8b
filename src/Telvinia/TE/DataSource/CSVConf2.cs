/*
 * Bundles one CSV format, the field separator plus strip and quotes flags, set once by the
 * constructor; two shared instances are predefined.
 */
namespace Telvinia.TE.DataSource
{
	public class CSVConf2
	{
		public char Sep { get; private set; }
		public bool Strip { get; private set; }
		public bool Quotes { get; private set; }

    public static CSVConf2 EPNEU = new CSVConf2('\t', false, false);
		public static CSVConf2 INTOUCH = new CSVConf2(',', true, true);
    public static CSVConf2 zzz;

    public CSVConf2(char c, bool strip,  bool q)
		{
			Sep = c;
			Strip = strip;
			Quotes = q;
		}
	}
}
