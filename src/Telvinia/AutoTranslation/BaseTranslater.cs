/*
 * Abstract base for one translation service: each subclass supplies its language tags through
 * createIETFs and its request logic through DoWork2. The tag list is built on first access and
 * converted once to Cul objects, and TranslationPossible and getEffCul accept a culture either
 * exactly or through its neutral culture. DoWork copies the incoming request into Query, answers
 * blank text and unsupported pairs with a result code, and only then calls DoWork2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.AutoTranslation {
    public abstract class BaseTranslater {
        /// <summary>
        /// culture allowed for this service as per IETF 
        /// </summary>
        private List<string> _IETFs;
        private List<Cul> _Culs;

        /// <summary>
        /// Returns the culture itself when listed, else its neutral culture when that is listed,
        /// else null.
        /// </summary>
        public Cul getEffCul(Cul ci) {
            if (Culs.Contains(ci)) return ci;
            ci = ci.getNeutral();
            if (Culs.Contains(ci)) return ci;
            return null;
        }

        public abstract TranslationServices Service { get; }

        public string ApiKey {
            get; set;
        }

        public string Name => Service.ToString();

        public BaseTranslater(string key) {
            ApiKey = key;
        }

        public virtual List<string> IETFs => _IETFs ?? (_IETFs = createIETFs());

        /// <summary>
        /// Stays null while createIETFs returns null, and a null is not cached, so every access
        /// retries; TranslationPossible then returns false.
        /// </summary>
        public virtual List<Cul> Culs => _Culs ?? (_Culs = IETFs == null ? null : EXTCul.StringToCul(IETFs));

        public abstract List<string> createIETFs();
        public virtual void DoWork(object data) {
            Query = new TrnReqRemote(data as TrnReqRemote);
            TrnReqRemote tr = Query;
            // Whitespace-only text counts as no text.
            if (string.IsNullOrEmpty(tr.stxt) || tr.stxt.Trim().Length == 0) {
                tr.Result = new TranslationResult(TranlateResultEnum.__noText__);
                return;
            }
            if (!TranslationPossible(tr)) {
                tr.Result = new TranslationResult(TranlateResultEnum.__cultureUnavailable__);
                return;
            }

            DoWork2(tr);
        }

        public TrnReqRemote Query { get; protected set; }

        public virtual bool TranslationPossible(CulPair cp) {
            var cl = Culs;
            return cl == null ? false : (cl.Contains(cp.Src) || cl.Contains(cp.Src.getNeutral())) && (cl.Contains(cp.Tgt) || cl.Contains(cp.Tgt.getNeutral()));
        }

        public virtual bool TranslationPossible(TrnReqRemote req) {
            return TranslationPossible(req.cp);
        }

        public abstract void DoWork2(TrnReqRemote tr);

        /// <summary>
        /// A neutral culture gives its own name, a specific one its parent's name.
        /// </summary>
        public string CultureToLanguage(Cul culture) => culture.IsNeutralCulture ? culture.Name : culture.Parent.Name;
    }
}
