using System;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Client;
using Telvinia.UIForms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace TelviniaTE.Tests
{
    // Term matching compares a term with every run of continuous words of a segment (DocSplit); the marks of a row
    // (ExtTermCollRow.GetRowMarks, the grid's term colouring) and the filters (TermMatcher100) rest on it.
    public class TermMatchTests
    {
        [Fact]
        public void EveryRunOfWordsUpToTheLongestTerm()
        {
            var runs = ExMath.getSectionIndicesLen(4, 2).Select(p => (p.Key, p.Value)).ToList();
            Assert.Equal(new[] { (0, 1), (0, 2), (1, 1), (1, 2), (2, 1), (2, 2), (3, 1) }, runs);
        }

        static readonly Cul de = CulFac.FromIETF("de-DE"), en = CulFac.FromIETF("en-US"), ja = CulFac.FromIETF("ja-JP");

        static TCIF Terms(CulPair cp, params (string src, string tgt)[] pairs)
        {
            var t = TerminologyDummy.NewDummy("plant", cp, PrgSinkDummy.I);
            foreach (var (s, g) in pairs) t.AddTrm(new TxtPair(s, g), DateTime.Now, cp);
            return t.TC;
        }

        static string Marks(MarksDoc m) => string.Join(",", m.Marks.Select(p => $"{p.Key}:{p.Value.word}:{p.Value.linePercent}"));

        [Fact]
        public void RowMarksOfSourceCarryTheMatchInTheTranslation()
        {
            var tc = Terms(new CulPair(de, en), ("Pumpe", "pump"), ("Motor ein", "motor on"));
            MarksDocPair m = tc.GetRowMarks(new TxtCulPair(new TxtPair("Motor ein, Pumpen aus", "Motor on, pumps off"), new CulPair(de, en)));
            // a term of two words marks both; an inflected form is a near match (80 %, the marks' threshold)
            Assert.Equal("0:Motor:100,1:ein:100,2:Pumpen:80", Marks(m.Src));
            Assert.Equal("0:Motor:100,1:on:100,2:pumps:80", Marks(m.Tgt));

            // a term missing from the translation: the source mark shows 0 %, the target has none
            m = tc.GetRowMarks(new TxtCulPair(new TxtPair("Die Pumpe", "Le moteur"), new CulPair(de, en)));
            Assert.Equal(("1:Pumpe:0", ""), (Marks(m.Src), Marks(m.Tgt)));
        }

        [Fact]
        public void FilterMatchesWholeTermsOnly()
        {
            var tc = Terms(new CulPair(de, en), ("Pumpe", "pump"), ("Motor ein", "motor on"));
            var dsp = new DocSplitPair(new TxtCulPair(new TxtPair("Motor ein, Pumpen aus", "Motor on"), new CulPair(de, en)));
            string found(RelMatchCollIF c) => string.Join(",", c.All.Select(p => p.Rel.TrmsByCul(de).First().Txt).OrderBy(p => p));

            Assert.Equal("Motor ein", found(new TermMatcher100(tc, PrioritySelectionAll.I).getAllMatches(dsp)));
            RelMatchCollIF viewer = tc.GetRowContext(dsp.tcp).rels;
            Assert.Equal("Motor ein,Pumpe", found(viewer));
            // "Pumpen" found in the source, its term not in the translation
            Assert.True(viewer.AnyNrmEmptyMatches);
        }

        [Fact]
        public void CJKTermsMatchWithoutWordBounds()
        {
            var tc = Terms(new CulPair(de, ja), ("Pumpe", "ポンプ"));
            MarksDocPair m = tc.GetRowMarks(new TxtCulPair(new TxtPair("Pumpe", "動く\r\nポンプが"), new CulPair(de, ja)));
            // the letters 2-4 (counted without the line break) lie in the second word
            Assert.Equal("1:ポンプが:100", Marks(m.Tgt));
            // a term with characters a regular expression reads otherwise is found as written
            tc = Terms(new CulPair(de, ja), ("Pumpe", "ポンプ(大)"));
            m = tc.GetRowMarks(new TxtCulPair(new TxtPair("Pumpe", "ポンプ(大)が"), new CulPair(de, ja)));
            Assert.Equal("0:ポンプ:100,1:大:100", Marks(m.Tgt));
        }

        // the grid as frmMain joins it: the asynchronous window binds the selected terminology to the translation
        // window's rows once the data is there, the marks are worked out in the background and land in the rows
        [Fact]
        public void TermsOfTheSelectedTerminologyAreMarkedInTheGrid()
        {
            MainWindows.Run(mw =>
            {
                mw.Us.TermMatchOption = ((int)TermCheckMode.ALL).ToString();
                mw.Open("Pumpe an;pump on", "Ventil zu;valve closed");
                var t = TerminologyDummy.NewDummy("plant", mw.S.DS.EffCuls, PrgSinkDummy.I);
                t.AddTrm(new TxtPair("Pumpe", "pump"), DateTime.Now, mw.S.DS.EffCuls);
                mw.S.Terminologies.Add(t);
                mw.S.Terminologies.SelectedName = t.NameFull;   // as the terminology window selects it
                mw.Add(new WindowAsync(mw.S, null, mw.Trn), DockState.DockBottom);
                mw.Notify(WindowInfo.DataContentsChanged);
                MarksDoc src(int r) => mw.Grid.Rows[r].getMarks(mw.Trn.colIndSrcs[0]);
                MainWindows.Pump(() => src(0) != null);
                Assert.Equal("0:Pumpe:100", Marks(src(0)));
                Assert.Equal("", Marks(src(1)));
            });
        }
    }
}
