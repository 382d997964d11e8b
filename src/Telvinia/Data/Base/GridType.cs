/*
 * Lists grid kinds. Unknown is 0 and is the default, followed by Translations and Terminology.
 */
namespace Telvinia.Data.Base
{
    public enum GridType
    {
        Unknown, Translations, Terminology
    }
}
