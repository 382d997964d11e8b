/*
 * Program-wide flags set when the class is initialized. As static readonly fields, they cannot be
 * reassigned later.
 */
namespace Telvinia.Component
{
public class __DIRECTIV
    {
        public static readonly bool taintControls = true;
        public static readonly bool hidePrompts = false;

        public static readonly bool slimmode = true;
    }
}
