/*
 * Abstract property attribute; each subclass writes a property's value for a given object to the
 * RTF stream.
 */
using System;
using System.IO;
using System.Reflection;

namespace Rtf
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    internal abstract class Tag : Attribute
    {
        protected Tag() { }
        protected internal string text;

        //Method to override on subclasses
        protected internal abstract void writeTo(StreamWriter sw, PropertyInfo pi, object o);
    }
}
