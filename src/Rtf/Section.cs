/*
 * Section element holding paragraph children and a SectionFormat created in the constructor.
 * isFirst is exposed as the inverse of the format's sect flag.
 */
using System.Collections.Generic;
using System.Linq;
namespace Rtf
{
    class Section : BodyElement
    {
        IEnumerable<ParaGraph> _children;
        protected internal SectionFormat _format;

        protected internal override bool mustHaveChildren => false;
       

        protected internal override IEnumerable<BaseElement> children

        {
            get {return _children.Cast<BaseElement>(); }
            // Cast is deferred, so the stored sequence reads the given source again on each
            // enumeration.
            protected set {_children=value.Cast<ParaGraph>(); }
        }



        protected internal override InlineFormat Format { get => _format; protected set => _format = value as SectionFormat;} 
                
        protected internal bool isFirst
        {
            get => !_format.sect;
            set => _format.sect = !value;
        }

        protected internal Section()
        {
            _format = new SectionFormat();
        }

    }
}
