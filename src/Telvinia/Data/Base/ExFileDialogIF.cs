/*
 * Defines open and save file dialogs that filter by FileExtEnum values. Most overloads come in two
 * forms, one taking a bool useKey and one taking a SessionIF1. Only ShowOpenMulti returns several
 * paths; every other method returns a single string. ExFilterBits holds a single constant.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public interface ExFileDialogIF
    {
        string ShowOpen(bool useKey, List<FileExtEnum> exts);
        string ShowOpen(bool useKey, params FileExtEnum[] e);
        string ShowOpen(SessionIF1 s, List<FileExtEnum> exts);
        string ShowOpen(SessionIF1 s, params FileExtEnum[] exts);
        List<string> ShowOpenMulti(SessionIF1 s, params FileExtEnum[] exts);

        /// <summary>
        /// The title is optional and defaults to null.
        /// </summary>
        string ShowSave(bool useKey, FileExtEnum e, string title = null);
        string ShowSave(bool useKey, List<FileExtEnum> exts, string title = null);
        string ShowSave(bool useKey, string title, params FileExtEnum[] exts);
        string ShowSave(SessionIF1 s, params FileExtEnum[] exts);
        /// <summary>
        /// This overload also takes a suggested file name.
        /// </summary>
        string ShowSave(SessionIF1 s, string suggestedName, params FileExtEnum[] exts);
    }

    public static class ExFilterBits
    {
        public const int REQUIRED_FILTERS = 31;
    }

}
