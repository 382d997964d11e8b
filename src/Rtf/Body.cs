/*
 * Document body: holds only Section children and forwards createHeaderData and linkHeaderData to
 * each section. It writes no braces and no terminator, so its output is just its sections in
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Rtf
{
    internal class Body : BaseElement
    {
        IEnumerable<Section> _children;
        protected internal override bool mustHaveChildren
        {
            get { return false; ; }
        }
        protected internal override IEnumerable<BaseElement> children
        {
            get { return this._children.Cast<BaseElement>(); }
            protected set
            {
                // Rejects the whole sequence with ArgumentException if any element is not a
                // Section, before anything is stored.
                if (value.Where(p => !(p is Section)).Count() > 0)
                {
                    throw new ArgumentException();
                }
                this._children = value.Cast<Section>();
            }
        }
        protected internal override void terminate(StreamWriter w)
        {

        }

        protected internal virtual void linkHeaderData(ManageSet mgs)
        {
            foreach (var c in this._children)
            {
                c.linkHeaderData(mgs);
            }
        }
        /// <summary>
        /// **step one: createHeaderData, **step two: linkHeaderData
        /// </summary>
        /// <param name="mgs"></param>
        protected internal virtual void createHeaderData(ManageSet mgs)
        {
            foreach (var c in this._children)
            {
                c.createHeaderData(mgs);
            }
        }

        protected internal Body() { }
    }
}
