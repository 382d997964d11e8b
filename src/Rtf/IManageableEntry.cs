/*
 * Entry contract: a count, an ID and two flags that control its use.
 */
namespace Rtf
{
    public interface IManageableEntry
    {
        int Count { get; set; }
        int EntryID { get; set; }
        bool useEntry { get; set; }
        bool forceIdUse {  get; set; }
    }
}
