/*
 * Builds a dialog-free dummy-translation operation that takes its sample text from the generated
 * text collection. The constructor picks the target: the pair's Tgt if the collection contains it,
 * else the first entry with the same LngID, else LCID 1033. Text is the collection entry's name
 * for that LCID. PrepareStart later builds a letter or word model with a fixed run length of 150.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Str;
using static Telvinia.Resources.TextGenerationTextCollection;

namespace Telvinia.TE.DataSource
{
    public class BulkOpDummyTranslateShell : BulkOpGenericShell
    {
        /// <summary>
        /// The Modelg lambda below reads Model at call time, so the operation sees the model that
        /// PrepareStart sets.
        /// </summary>
        public BulkOpDummyTranslateShell(IBareDelegate op, BulkDelegateInit iniObj, BulkDelegateCallBacksBase cb, CulPair cp) : base(op, iniObj, cb)
        {
            ((BareDummyTranslate)Operation).Modelg = (() => Model);

            var z = Telvinia.Resources.TextGenerationTextCollection.getLcidList();
            List<Cul> l = z.Select(p=>CulFac.FromLCID(p.lcid, false)).ToList();
            // Contains uses Cul equality on objects built from the collection's LCIDs, so a match
            // keeps cp.Tgt itself as the target.
            if (l.Contains(cp.Tgt))
            {
                TargetCulture = cp.Tgt;
            }
            else
            {
                TargetCulture = (l.Where(p => p.LngID == cp.Tgt.LngID)).FirstOrDefault() ?? CulFac.FromLCID(1033, false);
            }

            Text = z.Where(p => p.lcid == TargetCulture.LCID).First().name;

        }

        public Cul TargetCulture { get; }
        public int currentIndex { get; private set; }

        public string Text { get; }

        public int RunLength { get; } = 150;

        public DummytranslateModelBase Model { get;protected set; }

        public override void PrepareStart()
        {
            Model = creModel;
        }

        public DummytranslateModelBase creModel { get
            {
                // TargetCulture's Splittable flag picks the letter model over the word model; the
                // last two constructor arguments are always true here.
                if (TargetCulture.Splittable)
                { return new DummytranslateModelLetter(Text, RunLength, true, true); }
                else
                { return new DummytranslateModelWord(Text, RunLength, true, true); }
            } }
    }
}
