namespace Telvinia.UIForms.TE
{
    /// <summary>State of a custom flag; Selected and Unselected index the image arrays of CustomFlagPaintDelegate.</summary>
    public enum StateEnum
    {
        Selected = 0,
        Unselected = 1,
        Unseltec
    }
}
