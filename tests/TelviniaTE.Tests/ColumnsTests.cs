/*
 * Checks how column definitions follow from their names. The value type is read from a plain name
 * or from a culture name "typ|culture", and table names map to ColDefTbl values. A ColDefGrp keeps
 * every column in all and splits them into culture columns (conc) and the rest (Misc).
 */
using System;
using Telvinia.Data.Base;
using Xunit;

namespace TelviniaTE.Tests
{
    // The translation columns: value type and table by name, culture columns "typ|culture", misc columns.
    public class ColumnsTests
    {
        [Fact]
        public void ColumnTypesFollowTheirNames()
        {
            // The culture part does not stop the type from being found, whichever culture is
            // attached.
            Assert.Equal(typeof(string), ColDef.nameToTyp("txt|de-DE"));
            Assert.Equal(typeof(DateTime), ColDef.nameToTyp("changedate|en-US"));
            Assert.Equal(typeof(bool), ColDef.nameToTyp("rowchg"));
            Assert.Equal(typeof(int), ColDef.nameToTyp("compressid"));
            Assert.Equal(ColDefTbl.Trns, ColDef.TblToEnum("tbl_translation"));
            Assert.Equal(ColDefTbl.Head, ColDef.TblToEnum("tbl_translation_header"));
        }

        [Fact]
        public void MiscColumnsAreKeptApart()
        {
            var g = new ColDefGrp();
            g.Add(new ColDef("txt|de-DE", ColDefTbl.Trns, "Deutsch", "", "", false));
            g.Add(new ColDef("WindowName", ColDefTbl.Head, "WindowName", "", "", false));
            // Only the column with a culture suffix goes into conc and the header column into
            // Misc. Both stay in all in the order added, and the indexer returns that same
            // instance.
            Assert.Equal(new[] { "txt|de-DE" }, g.conc.ConvertAll(p => p.Name));
            Assert.Equal(new[] { "WindowName" }, g.Misc.ConvertAll(p => p.Name));
            Assert.Same(g.all[1], g["WindowName"]);
        }

        [Fact]
        public void CultureColumnNamesSplit()
        {
            var cs = new ColSplit("editstate|de-DE");
            // The name splits at '|' into type and culture. A name without '|' has no culture.
            Assert.Equal(("editstate", "de-DE", true), (cs.Typ, cs.Cul, cs.hasCul));
            Assert.False(new ColSplit("id").hasCul);
        }
    }
}
