namespace Telvinia.UIForms.TE
{
    /// <summary>Tile size of a custom flag (12, 16, 24 px); indexes the image arrays of CustomFlagPaintDelegate.</summary>
    public enum SizeEnum
    {
        sMini = 0,
        sSmall = 1,
        sMenu = 2
    }
}
