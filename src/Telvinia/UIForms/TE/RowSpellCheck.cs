/*
 * Holds one spell-check row, a culture name and a dictionary name, and exposes them by column
 * index for the grid's virtual-mode handlers. Index 0 is the culture and 1 is the dictionary,
 * matching the grid's column order.
 */
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE
{
  public class RowSpellCheck : DataRowIndexAbs<RowSpellCheck, TblSpellCheck>
  {
    public RowSpellCheck(string c, string dic = null)
    {
      CulName = c;
      // A null dictionary is reported by the grid's Dictionaries map as an empty string.
      DicName = dic;
    }

    public override object this[int i]
    {
      get
      {
        switch (i)
        {
          case 0: return CulName;
          case 1: return DicName;
          // throw null raises a NullReferenceException for any index other than 0 or 1.
          default: throw null;
        }
      }
      set
      {
        switch (i)
        {
          case 0:
            // A value that is not a string is stored as null.
            CulName = value as string;
            break;
          case 1:
            DicName = value as string;
            break;
          default:
            throw null;
        }
      }
    }

    public string CulName { get; set; }
    public string DicName { get; set; }
  }
}
