/*
 * Field attribute that holds any value and hands it back as a string through ToString.
 */
using System;

namespace Rtf
{
    [AttributeUsage(AttributeTargets.Field)]
    class TextTagAttribute : Attribute
    {
        protected object value;
        public TextTagAttribute(object o)
        {
            this.value = o;
        }

        protected internal string getString()
        {
            return value.ToString();
        }
    }
}
