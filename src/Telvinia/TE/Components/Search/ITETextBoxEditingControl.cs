/*
 * Editor contract: a document, a settable caret position and taking focus.
 */
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Components.Search
{
    public interface ITETextBoxEditingControl
    {
        DocumentIF Document { get; set; }
        DocPosAbs CaretPosition { get; set; }
        bool Focus();
    }
}
