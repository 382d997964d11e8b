/*
 * Base for documents that keep their source data and a list of parsed rows that only subclasses
 * fill; a source whose All is null is rejected in the constructor.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
    public abstract class DocAbs<ROW> : DocIF {
        public SrcData Src { get; set; }
        public DocAbs(SrcData src) {
            Src = src;
            if (Src.All == null) { throw null; }
        }
        public DocAbs(List<String> src, FmtEnum format) : 
            this(new SrcData(src, format)) { }

        public List<ROW> Rows { get; protected set; }
    }
}
