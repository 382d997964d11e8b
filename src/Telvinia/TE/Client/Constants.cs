/*
 * Holds compile-time constants: license identifiers, a width range named for Excel, and the
 * file-name suffixes for spellcheck affix and user-dictionary files.
 */
namespace Telvinia.TE.Client
{
	internal sealed class Constants
	{
		public const string LICENSEPROG = "te3";

		public const string LICENSEVERSION = "1.1";

		public const int LICENSENO = 13912;

		public const int EXCEL_MIN_WIDTH = 500;

		public const int EXCEL_MAX_WIDTH = 700;

		public const string SPELLCHECK_AFILE_SUFFIX = ".aff";
		public const string SPELLCHECK_USERDICT_SUFFIX = "_spellcheck.txt";
	}
}
