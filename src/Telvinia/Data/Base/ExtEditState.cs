/*
 * Maps single letter keys to edit states for keyboard shortcuts, and converts strings or boxed
 * values to EditState through ExEnum.toEnum.
 */
using System.Windows.Forms;

namespace Telvinia.Data.Base
{
    public static class ExtEditState
    {
        /// <summary>
        /// The bool says whether the key was recognised. A letter alone and the same letter with
        /// Shift give the same state, e.g. Keys.T | Keys.Shift yields (true, Translated). Any other
        /// modifier combination, such as Ctrl+T, matches no case.
        /// </summary>
        public static (bool,EditState) KeyToEditState(this Keys k)
        {
            switch (k)
            {
                case Keys.N: return (true, EditState.NotEdited);
                case Keys.B: return (true,EditState.Edited);
                case Keys.T: return (true, EditState.Translated);
                case Keys.F: return (true,EditState.Question);
                case Keys.K: return  (true,EditState.NeedsCorrection);
                case Keys.A: return (true, EditState.Approved);

                case Keys.N | Keys.Shift: return (true, EditState.NotEdited);
                case Keys.B | Keys.Shift: return (true, EditState.Edited);
                case Keys.T | Keys.Shift: return (true, EditState.Translated);
                case Keys.F | Keys.Shift: return (true,EditState.Question);
                case Keys.K | Keys.Shift: return (true,EditState.NeedsCorrection);
                case Keys.A | Keys.Shift: return (true, EditState.Approved);
            }
            // An unrecognised key returns false together with int.MinValue cast to EditState, so
            // in that case only the flag is meaningful.
            return (false, (EditState)int.MinValue);
        }

        public static EditState toEditState(this string s) { return Telvinia.Component.ExEnum.toEnum<EditState>(s); }
        public static EditState toEditState(this object s) { return Telvinia.Component.ExEnum.toEnum<EditState>(s); }

    }
}
