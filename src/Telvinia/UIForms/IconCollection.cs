/*
 * An empty class with only a parameterless constructor; it holds no state.
 */
namespace Telvinia.UIForms
{
    public class IconCollection
    {
        public IconCollection() { }
    }
}
