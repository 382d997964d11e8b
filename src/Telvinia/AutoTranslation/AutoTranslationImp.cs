/*
 * Translates text for a fixed culture pair with the service chosen in TranslationService, by
 * running that service's translater from tg synchronously on the request. The constructor leaves
 * tg empty, so tg.init must run before any Translate call.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System.Web;

namespace Telvinia.AutoTranslation {
    public enum TranslationServices { NONE, DeepL, Google, Microsoft }

    public class AutoTranslationImp {

        public AutoTranslationImp(Data.Base.CulPair cp) {
            this.cp = cp;
            tg = new TranslaterGroup();
        }

        public Data.Base.CulPair cp { get; set; }
        public TranslaterGroup tg { get; protected set; }
        public TranslationServices TranslationService { get; set; }

        public string Translate(string t) {
            return Translate(new TrnReqRemote(t, cp));
        }

        public string Translate(TrnReqRemote tr) {
            if (tr.stxt.Length == 0) {
                return string.Empty;
            }
            // DoWork2 is called directly, so DoWork's blank-text and culture checks do not run on
            // this path.
            tg.trs[TranslationService].DoWork2(tr);
            return tr.Result.translatedText;
        }
    } //end class AutoTranslationImp
} //end namespace AutoTranslation
