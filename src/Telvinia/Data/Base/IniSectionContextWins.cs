/*
 * View of the "ContextWindows" section holding one flag, UseCulOnly, which defaults to false and
 * is written on assignment.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class IniSectionContextWins : IniSection
    {
        public IniSectionContextWins(IniObject i) : base(i, "ContextWindows") { }

        public bool USECULONLY { get { return getBool("UseCulOnly", false); } set { setBool("UseCulOnly", value); } }
    }
}
