/*
 * One font manager and one color manager, which the header tables read live.
 */
namespace Rtf
{
    class ManageSet
    {
        internal Manager<FontTableEntry> font_m = new Manager<FontTableEntry>();
        internal Manager<ColorTableEntry> color_m = new Manager<ColorTableEntry>();
    }
}
