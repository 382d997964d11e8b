/*
 * Builds documents either from a content type or from an existing DocumentIF, which is passed to
 * the Document constructor through an as-cast.
 */
using Telvinia.Data.Base;

namespace Telvinia.Data.RalroRix
{
    public static class DocumentFactory
    {
        public static DocumentIF Create(TEContentType t)
        {
            return new Document(t);
        }

        public static DocumentIF Create(DocumentIF doc)
        {
            return new Document(doc as Document);
        }
    }
}
