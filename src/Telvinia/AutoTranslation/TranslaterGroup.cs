/*
 * Holds one translater per service keyed by TranslationServices; init creates the DeepL, Microsoft
 * and Google translaters with the given keys. A second init call throws, since Dictionary.Add
 * rejects a duplicate key.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.AutoTranslation {



    public class TranslaterGroup {
        public Dictionary<TranslationServices, BaseTranslater> trs =
            new Dictionary<TranslationServices, BaseTranslater>();

        public TranslaterGroup() { }

        public void init(string deepl, string google) {
            List<BaseTranslater> tl = new List<BaseTranslater> {
                new DeepLTranslater(deepl), new MicrosoftTranslater(), new GoogleTranslater(google)
            };
            foreach (BaseTranslater t in tl) trs.Add(t.Service, t);
        }
    }
}
