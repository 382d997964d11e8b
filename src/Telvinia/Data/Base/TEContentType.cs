/*
 * TIAV11 and TIA share the value 3, so they compare equal.
 */
namespace Telvinia.Data.Base
{
    public enum TEContentType
    {
        Unknown=-1,
        Text = 0,
        WinCCFlex = 1,
        FacTalk = 2,
        TIAV11 = 3,
        TIA = 3,
        Multiline = 4,
        TextLine = 5,
    }
}
