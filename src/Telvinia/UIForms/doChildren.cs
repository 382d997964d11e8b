namespace Telvinia.UIForms
{
    /// <summary>
    /// Marks a container whose child controls TEStyle goes through.
    /// </summary>
    public interface doChildren
    {
    }
}
