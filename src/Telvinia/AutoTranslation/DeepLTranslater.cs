using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Resources;
using System.Threading;
using Telvinia.Resources;

namespace Telvinia.AutoTranslation {
	/// <summary>
	/// translater for DeepL
	/// </summary>
	public class DeepLTranslater : BaseTranslater {
		/// <summary>
		/// masker for http add-on parameters remove add them back later
		/// </summary>
		private readonly MaskerHTTP mhttp = new MaskerHTTP();
		/// <summary>
		/// masker for JSON content, remove add them back later
		/// </summary>
		private readonly MaskerJSON mjson = new MaskerJSON();

		public override TranslationServices Service => TranslationServices.DeepL;

		/// <summary>
		/// constructor swith api key like "YOUR_DEEPL_API_KEY"
		/// </summary>
		/// <param name="apikey"></param>
		public DeepLTranslater(string apikey) : base(apikey) { }

		/// <summary>
		/// define template for request, the following entries must be introduced:
		/// {0} source text
		/// {1} source culture 2letter ISO-code with capital letters
		/// {2} target culture 2letter ISO-code with capital letters
		/// {3} api key 
		/// {4} preserve format: 1 or 0
		/// {5} split sentences: 1 or 0
		/// the server is the setting "DeepLBaseAddress" (appSettings), by default the DeepL API
		/// </summary>
		public string template =>
            (ConfigurationManager.AppSettings["DeepLBaseAddress"] ?? @"https://api.deepl.com") + @"/v1/translate?text={0}&source_lang={1}&target_lang={2}&auth_key={3}&preserve_formatting={4}&split_sentences={5}";

        /// <summary>
		/// build request for DeepL with standard template
		/// </summary>
		/// <param name="srccul"></param>
		/// <param name="tgtcul"></param>
		/// <param name="srctxt"></param>
		/// <param name="preserveFormat"></param>
		/// <param name="splitsent"></param>
		/// <returns></returns>
		public string BuildReq(string srccul, string tgtcul, string srctxt, bool preserveFormat, bool splitsent) => string.Format(
			template, srctxt, srccul, tgtcul, ApiKey, preserveFormat ? "1" : "0", splitsent ? "1" : "0");

		public string sentreal(string s) {
			var http = (HttpWebRequest)WebRequest.Create(s);
			http.ContentType = "text/html; charset=utf-8";
			string res;
			using (var data = http.GetResponse().GetResponseStream()) {
				using (var translationPure = new StreamReader(data)) {
					res = translationPure.ReadToEnd();
				}
			}
			return res;
		}

		/// <summary>
		/// try to interpret anwser string from DeepL interface
		/// </summary>
		/// <param name="s">the string being the answer of DeepL</param>
		/// <returns>either the translated string or null, if translation failed for some reasoon or other</returns>
		public string parseJSON(string s) {
			if (string.IsNullOrEmpty(s)) return null;
			var r = new JReaderStr(s, true);
			List<string> ll;
			if (s.Contains("\"message\":")) {
				var i = new JDeepMsg(r.o as JObj);
				// because of remote comm, the message is not sent to the calling place, only written to the local log
				ErrorManager.Write(i.Msg, ErrorType.Info);
				ll = new List<string>();
			} else if (s.Contains("{\"translations\":")) {
				var h = new JDeepTransl(r.o as JObj);
				ll = h.rets.Where(p => !string.IsNullOrEmpty(p.detected)).Select(p => p.text).ToList();
			} else return null;
			return ll.FirstOrDefault();
		}

		public override void DoWork2(TrnReqRemote tr) {
			try {

				var srcCulture = CulFac.FromIETF(tr.cp.Src.IetfLanguageTag.Substring(0, 2), false);
				var tgtCulture = CulFac.FromIETF(tr.cp.Tgt.IetfLanguageTag.Substring(0, 2), false);
				string toSend = mhttp.enmask(tr.stxt);
				if (!(Culs.Contains(srcCulture) && Culs.Contains(tgtCulture))) {
					tr.Result = TranlateResultEnum.__cultureUnavailable__;
					return;

                }
				string lsrci = srcCulture.IetfLanguageTag.ToUpper();
				string ltgti = tgtCulture.IetfLanguageTag.ToUpper(); //translate endpoint needs capital letters
				var url = BuildReq(lsrci, ltgti, toSend, true, false);

				string translationPure = "";
				
					try {
						translationPure = sentreal(url);
					} catch (WebException x) {
						x.Response?.Close(); // frees the connection: two left open stop every later request to the host
						if (x.Message.Contains("(403)")) {
							tr.Result = TranlateResultEnum.__APIkeyinvalid__;
							return;
						} else if (x.Message.Contains("(400)")) {
							tr.Result = TranlateResultEnum.__invalid__;
							return;
						} else if (x.Message.Contains("(413)")) {
							tr.Result = TranlateResultEnum.__Toolarge__;
							return;
						} else if (x.Message.Contains("(429)")) {
							tr.Result = TranlateResultEnum.__Toomanyrequests__;
							return;
						} else if (x.Message.Contains("(456)")) {
							tr.Result = TranlateResultEnum.__limitexceeded__;
							return;
						} else {
							tr.Result = TranlateResultEnum.__unknownError__;
							return;
						}
					} catch (Exception) {
						throw;
					}
				
				var us = parseJSON(translationPure);
				if (us == null) { tr.Result = TranlateResultEnum.__invalid__; return; }
				string result = mjson.unmask(us);

                tr.Result = new TranslationResult(result);
			} catch (ThreadAbortException e) {
				tr.Result = TranlateResultEnum.__invalid__;
			} catch (Exception e) {
				tr.Result = TranlateResultEnum.__invalid__;
				ErrorManager.Write("DeepL translation thread aborted", ErrorType.Info);
			}
		}

		/// <summary>
		/// from Deepl semi-official statement
		/// </summary>
		/// <returns></returns>
		public override List<string> createIETFs() => new List<string> {
			"en", "de", "fr", "es", "it", "nl", "pl"
		};
	}
}
