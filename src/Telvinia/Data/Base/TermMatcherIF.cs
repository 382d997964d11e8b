/*
 * Declares the contract for collecting every relation match for a document split pair.
 */
namespace Telvinia.Data.Base
{
    public interface TermMatcherIF
    {
        RelMatchCollIF getAllMatches(DocSplitPair dsp);
    }
}
