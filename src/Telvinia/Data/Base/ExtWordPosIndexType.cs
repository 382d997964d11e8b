/*
 * Chooses the position unit for matching in a culture: letter positions for CJK cultures and word
 * positions for all others.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public static class ExtWordPosIndexType
    {
        public static WordMatchPosType getWordPosIndexType(this Cul c)
        {
            return c.IsCJK ? WordMatchPosType.letter : WordMatchPosType.word;
        }
    }
}
