/*
 * Base for elements inside the document body. The sealed doEmit fixes the output: optional braces,
 * then the element's InlineFormat, its ordinary tags, its children, and last the tags marked
 * TermTag, such as \cell after a cell's paragraphs. createHeaderData and linkHeaderData walk the
 * child tree depth-first and visit only children that are themselves body elements.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rtf
{
    abstract class BodyElement : BaseElement
    {
        protected internal override bool mustHaveChildren
        {
            get { return false; }
        }

        /// <summary>
        /// Recurses into BodyElement children; other children and a null children list are skipped.
        /// </summary>
        protected internal virtual void createHeaderData(ManageSet mgs)
        {
            if (children != null)
                foreach (BaseElement be in children)
                {
                    if (be is BodyElement)
                    {
                        (be as BodyElement).createHeaderData(mgs);
                    }
                }
        }

        protected internal virtual void linkHeaderData(ManageSet mgs)
        {
            if (children != null)
                foreach (BaseElement be in children)
                {
                    if (be is BodyElement)
                    {
                        (be as BodyElement).linkHeaderData(mgs);
                    }
                }
        }
        /// <summary>
        /// in Body element
        /// </summary>
        protected internal override bool isEnbraced
        {
            get
            {
                return false;
            }
        }

        protected internal virtual InlineFormat Format { get; protected set; }
        /// <summary>
        /// A null Format writes nothing; otherwise the format's tags come before this element's own
        /// tags.
        /// </summary>
        protected virtual void emitFormat(StreamWriter w) {
            if (Format != null)
            {
                Format.emit(w);
            }
        }
        /// <summary>
        /// terminate for tags with terminating tag like \pard which writes a \par
        /// </summary>
        protected internal override void terminate(StreamWriter w)
        {
            // Mirror of emitTags: only properties carrying both a Tag and TermTag are written, so
            // a bool TermTag such as Cell.term writes \cell after the children.
            foreach (PropertyInfo pi in GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                TermTag tt = pi.GetCustomAttributes(typeof(TermTag), inherit: true).FirstOrDefault() as TermTag;
                Tag tag = pi.GetCustomAttributes(typeof(Tag), inherit: true).FirstOrDefault() as Tag;
                if (tag != null && tt != null)
                {
                    tag.writeTo(w, pi, this);
                }
            }
        }

        protected internal sealed override void doEmit(StreamWriter w, bool? useEnbrace)
        {
            // A null children list becomes an empty array for the mustHaveChildren check below.
            BaseElement[] children = this.children==null? new BaseElement[]{}:this.children.ToArray();  // Body Elements wil have a children null
            if (mustHaveChildren
                && (children == null || children.Count() == 0))
            {
                return;
            }

            if (!(useEnbrace ?? isEnbraced))
            {
                this.emitFormat(w);
                this.emitTags(w);
                this.emitChildren(w);
                this.terminate(w);
                return;
            }

            w.Write('{');
            this.doEmit(w, false);
            w.Write('}');
        }
    }
}
