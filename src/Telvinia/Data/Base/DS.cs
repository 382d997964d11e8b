/*
 * Rows of string cells read from one file, addressed by row and culture id through the column map
 * in its DSMetaInfo.
 */
using Telvinia.Component;

using System;
using System.Collections.Generic;
using System.Resources;

namespace Telvinia.Data.Base {
    public class DS {
        public String file { get; private set; }
        public DSMetaInfo dsmi { get; private set; }
        public List<List<String>> data { get; private set; }
        public String this[Int32 row, Int32 cul] {
            // A culture id missing from CulToIndex throws KeyNotFoundException.
            get { return data[row][dsmi.CulToIndex[cul]]; }
            set { data[row][dsmi.CulToIndex[cul]] = value; }
        }

        public DS(string file, DSMetaInfo dsmi, List<List<string>> data) {
            this.file = file;
            this.dsmi = dsmi;
            this.data = data;
        }
    }
}
