using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rtf
{
    [AttributeUsage(AttributeTargets.Property)]
    class EnumTagAttribute : Tag
    {
        protected internal override void writeTo(StreamWriter sw, PropertyInfo pi, object o)
        {
            Type t = pi.PropertyType;
            // Nullable<T> is detected by its type name and replaced by T.
            if (t.ToString().Contains("ullable")) //i.e. Nullable<...>
            {
                t = t.GetGenericArguments().FirstOrDefault();
            }
            if (!t.IsEnum)
            {
                return;
            }

            Object fi = pi.GetValue(o, null);
            if (fi == null)
            {
                return;
            }

            TextTagAttribute att = t.GetMember(fi.ToString()).FirstOrDefault().GetCustomAttributes(typeof(TextTagAttribute), true).FirstOrDefault() as TextTagAttribute;
            sw.Write("\\" + (att!=null ?att.getString(): fi.ToString()));
        }
    }
}
