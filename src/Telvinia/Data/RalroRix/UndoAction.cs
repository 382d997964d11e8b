using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    [System.Serializable]
    public abstract class UndoAction
    {
        /// <summary>
        /// quered actions are skipped and not returned to the client
        /// </summary>
        public bool IsQueued { get; internal set; }
        public abstract DocPosAbs Undo(DocumentIF document);
        public abstract DocPosAbs Redo(DocumentIF document);
        public UndoAction(bool queued = false)
        {
            IsQueued = queued;
        }
    }
}
