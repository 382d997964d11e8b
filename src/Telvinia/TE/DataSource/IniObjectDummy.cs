/*
 * An IniObject whose Save does nothing, whatever quoted says.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    public class IniObjectDummy : IniObject
    {
        public override void Save(bool quoted)
        {
        }
    }
}
