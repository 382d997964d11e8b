/*
 * Runs a document's source content through a file mapper and replaces Src with the mapped content
 * in the same format; the XROOTAgg overload also converts its singles.
 */
using Telvinia.Component;

using System.Linq;

namespace Telvinia.Data.Base {
    public static class ExCommonDoc {
        public static void ConvFile(this DocIF cd, FileMapperIF fm) {
            cd.Src = new SrcData(fm.map(cd.Src.All), cd.Src.Fmt);
        }

        public static void ConvFile(this XROOTAgg cd, FileMapperIF fm, FileMapperIF fmdocs) {
            ConvFile(cd, fm);
            cd.ConvSingles(fm);
        }
    }
}
