/*
 * Defines an undo and redo history. Undo, Redo and the two Peek methods each return a HistoryNode.
 * CanUndo and CanRedo report whether each step is available, and Suspend and Resume form a pair.
 */
namespace Telvinia.Data.Base
{
    public interface HistIF
    {
        void Clear();
        HistoryNode Redo();
        HistoryNode Undo();
        bool CanUndo { get; }
        bool CanRedo { get; }
        HistoryNode PeekUndo();
        HistoryNode PeekRedo();
        void Suspend();
        void Resume();
    }
}
