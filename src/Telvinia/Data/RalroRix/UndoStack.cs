/*
 * Keeps two stacks of UndoAction records for one document. Push records an action only while
 * AcceptChanges is set and empties the redo stack, and Undo and Redo move actions between the
 * stacks while applying them. QueueActions marks recent actions so they are undone and redone
 * together with the next unqueued action below them. AcceptChanges is false until a caller sets
 * it.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.Data.RalroRix
{
    [System.Serializable]
    public class UndoStack
    {
        public bool CanUndo { get { return undo.Count > 0; } }
        public bool CanRedo { get { return redo.Count > 0; } }
        public bool AcceptChanges { get; set; }
        public DocumentIF Doc { get; }

        private readonly Stack<UndoAction> undo = new Stack<UndoAction>(), redo = new Stack<UndoAction>();

        public UndoStack(DocumentIF doc)
        {
            this.Doc = doc;
        }

        public void Clear()
        {
            undo.Clear();
            redo.Clear();
        }
        public DocPosAbs Undo()
        {
            DocPosAbs next = null;
            UndoAction act;
            // Undo repeats while the action just undone is queued, so queued actions on top are
            // undone together with the first unqueued one below them. Example: with A, B (queued)
            // and C (queued) from bottom to top, Undo undoes C, B and A and returns A's position.
            do
            {
                if (undo.Count == 0) break;
                act = undo.Pop();
                redo.Push(act);
                next = act.Undo(Doc);

            } while (act.IsQueued);
            return next;
        }

        public DocPosAbs Redo()
        {
            DocPosAbs next = null;
            UndoAction act;
            do
            {
                if (redo.Count == 0) break;
                act = redo.Pop();
                undo.Push(act);
                next = act.Redo(Doc);
            } while (redo.Count > 0 && redo.Peek().IsQueued);
            return next;
        }

        public void Push(UndoAction action)
        {
            // A new action makes the undone history invalid, so the redo stack is emptied.
            if (AcceptChanges)
            {
                undo.Push(action);
                redo.Clear();
            }
        }

        public UndoAction Pop()
        {
            // Removes the top action without undoing it or moving it to redo, and returns null
            // when the stack is empty.
            if (!CanUndo) return null;
            return undo.Pop();
        }

        /// <summary>
        /// will let the next number of required actions be skipped but queued without returning them to the client
        /// </summary>
        /// <param name="amount"></param>
        public void QueueActions(int amount)
        {
            // Pops up to amount actions, fewer if the stack runs out, marks them queued and pushes
            // them back in reverse so the order is kept. With A, B, C and amount 2, B and C are
            // marked. Nothing happens on an empty stack.
            if(CanUndo)
            {
                var popped = new List<UndoAction>();
                for (int i = 0; i < amount; ++i)
                {
                    if(undo.Count > 0)
                    {
                        popped.Add(undo.Pop());
                    }
                }
                for (int i = popped.Count - 1; i >= 0; --i)
                {
                    popped[i].IsQueued = true;
                    undo.Push(popped[i]);
                }
            }
        }
    }
}
