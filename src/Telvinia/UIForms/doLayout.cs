namespace Telvinia.UIForms
{
    /// <summary>
    /// Marks a control whose size, margin and padding TEStyle sets.
    /// </summary>
    public interface doLayout
    {
    }
}
