/*
 * Settings for JSON output holding an encoding and an indent string. The parameterless form uses
 * UTF-8 and a tab.
 */
using System.Text;

namespace Telvinia.Data.Base
{
    public class WriterConfJSON : WriterConfBase
    {
        public WriterConfJSON() : this(Encoding.UTF8, "\t")
        {
        }

        public WriterConfJSON(Encoding e, string ws) : base(e, ws)
        {
        }
    }
}
