/*
 * Abstract base for paragraphs, the only child type a Cell accepts.
 */
namespace Rtf
{
    abstract class ParaGraph : BodyElement
    {
        protected ParaGraph() { }
    }
}
