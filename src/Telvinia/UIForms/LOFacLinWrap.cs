namespace Telvinia.UIForms
{
    /// <summary>
    /// The linear layout of ucWrapPanel: controls in one line, the panel sized around them.
    /// </summary>
    public class LOFacLinWrap : LOFac
    {
        public LOFacLinWrap() { }
    }
}
