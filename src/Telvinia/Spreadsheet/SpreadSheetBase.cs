/*
 * Abstract workbook that keeps the file name given at construction (null by default) and never
 * changes it; subclasses supply the sheets, saving and closing.
 */
namespace Telvinia.Spreadsheet
{
    public abstract class SpreadSheetBase
    {
        public SpreadSheetBase(string fn=null)
        {
            Filename = fn;
        }
        public abstract int SheetCount { get; }
        public string Filename { get;private set ; }
        public abstract System.Collections.ObjectModel.ReadOnlyCollection<SheetBase> Sheets { get; }

        public abstract SheetBase FirstSheet { get;}

        public abstract void Save();

        public abstract void Close();

    }
}
