namespace Telvinia.Data.Base
{
    /// <summary>
    /// Declares whether a match position is counted by letter or by word.
    /// </summary>
    public enum WordMatchPosType
    {
        NONE,
        letter,
        word,
    }
}
