/*
 * Sets up the base data source for TXT files, whose fields are always split by tab characters.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    public class WinCC7DataSourceTxt : WinCC7DataSource
    {
        public WinCC7DataSourceTxt(string fn, bool pdl)
            : base(fn, FileType.TXT, pdl)
        {
        }

        protected internal override char GetSeparator(int cnt = 3)
        {
            // The cnt argument is ignored, so every call returns a tab.
            return '\t';
        }
    }
}
