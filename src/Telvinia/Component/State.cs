/*
 * Mutable holder that lets several owners share and update one value.
 */
namespace Telvinia.Component
{
    public class State<T>
    {
        public State(T val) => Value = val;

        public T Value { get; set; }
    }
}
