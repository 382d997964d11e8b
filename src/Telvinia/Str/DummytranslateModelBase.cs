/*
 * Builds placeholder translations by passing each section chosen for replacement to the abstract
 * CreateText, copying every other section unchanged, and joining the pieces in document order.
 * Subclasses take filler from SampleText through CyclicSampleIndex, which wraps at MaxIndex. They
 * keep the leftover length of each call in the shared globalmuch field, so many short sections
 * still add up to about RunLength percent of the source. The DummyTranslate overloads pick the
 * sections to replace by explicit position, by section type, or by merging on start offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telvinia.Component;

namespace Telvinia.Str
{
    public abstract class DummytranslateModelBase
    {
        protected int _sampleIndex;
        protected float globalmuch;

        /// <summary>
        /// The setter stores the value modulo MaxIndex, so CyclicSampleIndex++ wraps around: with
        /// MaxIndex 5, incrementing from 4 stores 0. A MaxIndex of 0, as from an empty sample,
        /// makes any assignment throw DivideByZeroException.
        /// </summary>
        public int CyclicSampleIndex { get { return _sampleIndex; } set {_sampleIndex=value % MaxIndex; } }
        protected int MaxIndex {get;set;}
        public bool ReplaceExisting { get; protected set; }
        public bool UseWordBounds { get; protected set; }
        public string SampleText { get; protected set; }
        public int RunLength { get; protected set; }

        public DummytranslateModelBase(string sample,int runlen, bool useWordBounds, bool replaceExist)
        {
            ReplaceExisting = replaceExist;
            UseWordBounds = useWordBounds;
            SampleText=sample;
            RunLength=runlen;
            // Counts characters by default; a subclass may reset it to a count of other units.
            MaxIndex=SampleText.Length;
        }
        public abstract string CreateText(string source);
        public string DummyTranslate(List<(int, Telvinia.Component.TxtSec02)> secTxts = null, List<(int, Telvinia.Component.TxtSec02)> secOtrs = null)
        {
            StringBuilder ret = new StringBuilder();
            if (secOtrs == null) secOtrs = new List<(int, Telvinia.Component.TxtSec02)>();
            int secCount = secTxts.Count + secOtrs.Count;
            for (int i = 0; i < secCount; i++)
            {
                // A missing position yields the default tuple, whose Item2 is null; if a position
                // appears twice, the first entry wins.
                Telvinia.Component.TxtSec02 t1 = secTxts.Where(p => p.Item1 == i).FirstOrDefault().Item2;
                Telvinia.Component.TxtSec02 t2 = secOtrs.Where(p => p.Item1 == i).FirstOrDefault().Item2;
                // Exactly one list must hold each position from 0 to count-1. For example, texts
                // at 0 and 2 with another section at 1 give CreateText(t0)+o1+CreateText(t2); a
                // gap or a clash throws.
                if (!(t1 == null ^ t2 == null)) throw new Exception();
                ret.Append(t2 == null ? CreateText(t1.Txt) : t2.Txt);
            }
            return ret.ToString();
        }

        public string DummyTranslate(List<Telvinia.Component.TxtSec02> secs) { return DummyTranslate(secs, Telvinia.Component.TxtSecType.TRANSLATABLE); }
        public string DummyTranslate(List<Telvinia.Component.TxtSec02> secs, Telvinia.Component.TxtSecType replaced)
        {
            StringBuilder ret = new StringBuilder();
            secs.exForEach(p => ret.Append(Telvinia.Component.ExTxtSecType.ExCovering(replaced, p.Typ) ? CreateText(p.Txt) : p.Txt));
            return ret.ToString();
        }
        public string DummyTranslate(List<Telvinia.Component.TxtSec02> secReps=null, List<Telvinia.Component.TxtSec02> secOtrs=null)
        {
            StringBuilder ret = new StringBuilder();
            int ir = 0, io = 0;
            while (ir < secReps.Count || io < secOtrs.Count)
            {
                // Does a two-way merge on Beg and expects each list to be sorted by it. A tie goes
                // to the replaced section, so replaced sections at 0 and 10 with another at 5 come
                // out in the order 0, 5, 10.
                bool isRep = io >= secOtrs.Count || (ir < secReps.Count && secReps[ir].Beg <= secOtrs[io].Beg);
                ret.Append(isRep ? CreateText(secReps[ir++].Txt) : secOtrs[io++].Txt);
            }
            return ret.ToString();
        }
    }
}
