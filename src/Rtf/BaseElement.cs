/*
 * Base of every RTF element: it fills properties from their DefaultValue attributes at
 * construction, then serializes itself by reflection. emit calls doEmit, which may wrap the output
 * in braces and then writes the non-terminating tag properties through their Tag attributes, each
 * child's emit, and terminate, in that order. Subclasses shape the output through
 * mustHaveChildren, isEnbraced, children and terminate. CompareTo and Equals compare two elements
 * of the same runtime type property by property, and the table managers rely on CompareTo to merge
 * duplicate entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rtf
{
    public abstract class BaseElement : IComparable
    {
        /// <summary>
        /// Often we do not want to print children even if they are assigned
        /// e.g.Section cannot have children
        /// </summary>
        protected internal abstract bool mustHaveChildren { get; }
        protected internal abstract void terminate(StreamWriter w);
        protected internal BaseElement()
        {
            // Runs before any derived constructor body, so a subclass constructor can still
            // overwrite these defaults, as InlCellFormat does with cellx.
            setDefaultValues();
        }

        private void setDefaultValues() {
            // Scans public and non-public instance properties, so defaults also reach the
            // protected internal tag properties.
            foreach (PropertyInfo pi in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public|BindingFlags.NonPublic))
            {
                DefaultValueAttribute tag = pi.GetCustomAttributes(typeof(DefaultValueAttribute), inherit: true).FirstOrDefault() as DefaultValueAttribute;
                if (tag != null)
                {
                    pi.SetValue(this, tag.Value, BindingFlags.SetProperty, null, null, null);
                }
            }
        }

        #region sub/parent hierarchy
#pragma warning disable 612,618
        protected internal virtual IEnumerable<BaseElement> children { get; protected set; }
#pragma warning restore 612,618
        #endregion sub/parent hierarchy
        #region instance attributes
        protected internal virtual bool isEnbraced
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region static methods
        /// <summary>
        /// Writes {, then each call in argument order, then }; with no calls it writes {}.
        /// </summary>
        internal static void enBrace(StreamWriter sw, params Action<StreamWriter>[] calls)
        {
            sw.Write("{");
            foreach (var c in calls)
            {
                c.Invoke(sw);
            }
            sw.Write("}");
        }
        #endregion

        protected internal virtual void emitChildren(StreamWriter w)
        {
            foreach (var c in children)
            {
                c.emit(w);
            }
        }
        /// <summary>
        /// A null doEnBracePara falls back to isEnbraced. The braced branch recurses with false, so
        /// exactly one pair of braces surrounds the tags, children and terminator.
        /// </summary>
        protected internal virtual void doEmit(StreamWriter w, bool? doEnBracePara)
        {
            var children = this.children;
            // An element that requires children and has none writes nothing at all, not even
            // braces; this is how an empty font or color table drops out.
            if (mustHaveChildren && 
                (this.children == null || children.Count() == 0))
            {
                return;
            }

            if (!(doEnBracePara ?? isEnbraced))
            {
                emitTags(w);
                if (children != null)
                {
                    emitChildren(w);
                }
                terminate(w);
                return;
            }
            else
            {
                w.Write('{');
                doEmit(w, false);
                w.Write('}');
            }
        }
        
        /// <summary>
        /// Only non-public properties are read, so public members such as EntryID or Count never
        /// become tags. Properties marked TermTag are skipped here and left to terminate.
        /// </summary>
        protected virtual void emitTags(StreamWriter w)
        {
            // Querying the Tags - which will display the rtf tags for this Object
            foreach (PropertyInfo pi in GetType().GetProperties(BindingFlags.Instance|BindingFlags.NonPublic))
            {
                TermTag tt = pi.GetCustomAttributes(typeof(TermTag), inherit: true).FirstOrDefault() as TermTag;
                Tag tag = pi.GetCustomAttributes(typeof(Tag), inherit: false).FirstOrDefault() as Tag;
                if (tag != null && tt == null) {
                    tag.writeTo(w, pi, this);
                }
            }
        }

        protected internal virtual void emit(StreamWriter w)
        {
            this.doEmit(w, isEnbraced);
        }

        #region comparer
        /// <summary>
        /// Returns a count of differences, 0 when equal. It is 0 when neither side has children and
        /// 1 when only one side does. When both have the same count and the same generic type
        /// arguments, it sums the pairwise child CompareTo results; any other case gives 1.
        /// </summary>
        protected virtual int CompareChildren(BaseElement otherAny)
        {
            int ret = 0;
            if ((otherAny.children == null) ^ (children == null))
            {
                ret++;
            }
            else
                if (otherAny.children != null
                && children.Count() == otherAny.children.Count()
                && (children.GetType().GetGenericArguments().SequenceEqual(otherAny.children.GetType().GetGenericArguments()))   // check for Type of generic in both parents
                ) {
                BaseElement[] me = children.ToArray();
                var otherp = otherAny.children.ToArray();
                for (int i = 0; i < children.Count(); i++) {
                    ret += me[i].CompareTo(otherp[i]);
                }
            }
            else if (otherAny.children != null)
                ret++;
            return ret;
        }

        /// <summary>
        /// Returns 1 for null or a different runtime type. It also returns 1 at the first
        /// non-public property that is null on one side only or not Equal; 0 means every such
        /// property matched. ColorTableEntry and FontTableEntry override this with a narrower key.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            if (obj == null) { return 1; }

            if (obj.GetType() != this.GetType()) { return 1; }

            int ret = 0;
            foreach (PropertyInfo pi in GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var t = Nullable.GetUnderlyingType(pi.PropertyType);
                if ((pi.GetValue(this, null)==null) ^ (pi.GetValue(obj, null)==null)) {
                    ret++;
                    return ret;
                }
                if (pi.GetValue(this, null) != null  && ! pi.GetValue(this, null).Equals(pi.GetValue(obj, null)))
                {
                    ret++;
                    return ret;
                }
            }
            return ret;
        }
        public override bool Equals(object obj)
        {
            return this.CompareTo(obj)==0;
        }
        #endregion compare
    }
}
