/*
 * One phrase: a source cell, a target cell, a context and a phrase ID.
 */
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class IntRow
    {
        /// <summary>
        /// The argument order is source, target, context, phrase ID, while getRaw and the header
        /// list put PhraseID before Context.
        /// </summary>
        public IntRow(IntCll src, IntCll tgt, string Context, string PhraseID)
        {
            this.tgt = tgt;
            this.src = src;
            this.PhraseID = PhraseID;
            this.Context = Context;
        }

        /// <summary>
        /// Calls ToString on both fonts, so both cells need a font.
        /// </summary>
        public List<string> getRaw() => new List<string>()
    {
      this.PhraseID,
      this.Context,
      this.src.text,
      this.src.font.ToString(),
      this.tgt.text,
      this.tgt.font.ToString()
    };

        public IntCll src { get; private set; }

        public IntCll tgt { get; private set; }

        public string Context { get; private set; }

        public string PhraseID { get; private set; }

        public override string ToString() => string.Format("{0}, {1}: {2} => {3}", (object)this.PhraseID, (object)this.Context, (object)this.src, (object)this.tgt);
    }
}
