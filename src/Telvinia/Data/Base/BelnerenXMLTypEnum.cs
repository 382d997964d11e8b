/*
 * Comparer for XMLTypEnum values, exposed as the shared instance I, which BelnerenXComTxt uses to
 * order elements by type.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenXMLTypEnum : BelnerenEnum<XMLTypEnum>
    {
        public BelnerenXMLTypEnum()
        {
        }

        public static BelnerenXMLTypEnum I = new BelnerenXMLTypEnum();
    }
}
