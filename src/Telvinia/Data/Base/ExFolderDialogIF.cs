/*
 * Defines folder picker dialogs in which every overload returns a string. Some take a description,
 * path or button flag, and others take a SessionIF1 or a description key.
 */
namespace Telvinia.Data.Base
{
    public interface ExFolderDialogIF
    {
        string ShowFld();
        /// <summary>
        /// Calling ShowFld() with no arguments binds to the parameterless overload. C# prefers a
        /// candidate that needs no default values.
        /// </summary>
        string ShowFld(string dsc = null, string path = null, bool showBtn = true);
        string ShowFld(SessionIF1 s);
        string ShowFldPth(SessionIF1 s, string path);
        string ShowFldDsc(string dscKey);
        string ShowFldDscKey(string dscKey);
    }
}
