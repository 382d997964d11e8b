/*
 * A ConsExc subtype whose constructor passes its message to the base.
 */
namespace Telvinia.Component
{
    public class consExcArgument : ConsExc
    {
        public consExcArgument(string msg) : base(msg) { }
    }
}
