/*
 * Holds one loaded document together with its source file, a converter and a compatibility flag;
 * every property is set once in the constructor and is read-only outside the class.
 */
using Telvinia.Component;

using System;
using System.IO;
using System.Xml.Schema;

namespace Telvinia.Data.Base {
    public class CachedFile {
        public CvCsToComIF Cv { get; private set; }
        public Boolean Compatible { get; private set; }
        public FileInfo fi { get; private set; }
        public CommonDoc doc { get; private set; }
        public CachedFile(CvCsToComIF cv, Boolean comp, FileInfo fi, CommonDoc doc) {
            this.Compatible = comp;
            this.doc = doc;
            this.fi = fi;
            this.Cv = cv;
        }
    }
}
