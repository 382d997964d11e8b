/*
 * Tag attribute that writes a property as an RTF control word, named by the attribute's text or,
 * when none is given, by the property name. Ints are written as tag plus number, bools as the bare
 * tag when true, and non-empty strings as a space and the value; nulls and other types write
 * nothing.
 */
using System;
using System.Reflection;
using System.IO;

namespace Rtf
{
    [AttributeUsage(AttributeTargets.Property)]
    class DefaultTagAttribute : Tag
    {
        protected internal DefaultTagAttribute() : this(null) { }
        protected internal DefaultTagAttribute(object v)
        {
            if (v != null)
            {
                this.text = v.ToString();
            }
            else
            {
                this.text = null;   // overwrites init of baseclass Tag
            }
        }

        protected internal override void writeTo(StreamWriter sw, System.Reflection.PropertyInfo pi, object o)
        {
            string tag = "\\" + (text ?? pi.Name);
            object pio = pi.GetValue(o, null);
            // A boxed int passes this test whether the property is int or int?, so non-nullable
            // ints such as FontTableEntry.internalNumber are written too, e.g. \f2.
            if (pi.GetValue(o, null) is int?)
            {
                if ((pio as int?) != null)
                {
                    sw.Write(tag + pi.GetValue(o, null));
                }
                return;
            }
            if (pi.PropertyType.Equals(typeof(bool)))
            {
                if (((bool)pio))
                {
                    sw.Write(tag);
                }
                return;
            }
            if (pi.PropertyType.Equals(typeof(string))
                && ! string.IsNullOrEmpty((string)pio)
                )
                {
                // Without attribute text only a space and the value are written, which is how a
                // font name follows its other tags.
                sw.Write((text != null ? tag : "") + " " + (string)pio);
            }
            return;
        }
    }
}
