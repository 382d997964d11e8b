using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telvinia.AutoCompletion;
using Telvinia.Data.Base;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// The words offered while typing a translation: the terms of the target language in the selected terminology
    /// (by language only, when the ini checks the language and not the culture).
    /// </summary>
    public class TranslationWindowCompletionProvider : ITextProvider, IIconProvider
    {
        readonly Func<bool> useChkCul;
        readonly Cul tgtCul;
        List<TrmIF> terms = new List<TrmIF>();

        public TranslationWindowCompletionProvider(Func<bool> useChkCul, WindowTranslation window, TCIF tc, DataRowCacheTrn cache, Cul tgtCul, Cul srcCul)
        {
            this.useChkCul = useChkCul;
            this.tgtCul = tgtCul;
        }

        public event EventHandler TextSourceChanged;

        public Size Size { get; set; }

        /// <summary>The terminology (and translation memory) to take the words from; null stops offering.</summary>
        public void setTextSource(TCIF tc, TranslationMemoryIF tm, string filename)
        {
            terms = tc == null ? new List<TrmIF>()
                  : (useChkCul() ? tc.TrmsByLng(tgtCul) : tc.TrmsByCul(tgtCul)).Where(p => !string.IsNullOrEmpty(p.Txt)).ToList();
            TextSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerable<string> getSourceTexts() => terms.Select(p => p.Txt);
        public IEnumerable<string> getComparableTexts() => terms.Select(p => p.Txt);
        public IEnumerable<string> getDisplayedTexts() => terms.Select(p => p.Txt);
        public IEnumerable<object> getSourceObjects() => terms;
        public Cul getCultureInfo() => tgtCul;
        public int getIconIndex(object item) => (int)((TrmIF)item).Typ;
        public Bitmap getIcon(int n) => null;
        public Bitmap getIcon(object o) => null;
    }
}
