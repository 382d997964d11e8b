using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.UIForms.TE
{

  /// <summary>
  /// Encapsulates table of column- and row-defintion for the settings dialogue.
  /// </summary>
  public class TblSpellCheck : DataTbl<TblSpellCheck, RowSpellCheck>
  {
    public const string LANGUAGE = "Language";
    public const string DICTIONARY = "Dictionary";

    public static IEnumerable<string> COLS =
      new List<string>()
      {
        LANGUAGE
        , DICTIONARY
      };

    public TblSpellCheck(IEnumerable<RowSpellCheck> rows = null) : base(COLS, rows)
    {
    }
  }
}
