/*
 * Translates through the Google Translate v2 endpoint with a GET request and classifies the raw
 * response by substring matching. The language list is built once per process in the static
 * constructor and shared by every instance. DoWork2 needs an API key, rewrites zh-CHS and zh-CHT
 * to zh-CN and zh-TW, and sets tr.Result to the translated text or a result code; any exception
 * becomes __invalid__.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

namespace Telvinia.AutoTranslation {
	public class GoogleTranslater : BaseTranslater {
		/// <summary>
		/// all allowed culture as defined by IETF standard
		/// </summary>
		private static readonly List<string> googleIETFs;

		public override TranslationServices Service => TranslationServices.Google;


		public GoogleTranslater(string key) : base(key) { }

		/// <summary>
		/// createIETFs returns this same list object, so a change to it affects every Google
		/// translater.
		/// </summary>
		static GoogleTranslater() {
			googleIETFs = new List<string>();
			googleIETFs = new List<string> {
				EXTCul.af, EXTCul.sq, EXTCul.ar, EXTCul.bg, EXTCul.zhCHT, EXTCul.zhCHS, EXTCul.da, EXTCul.de, EXTCul.en, EXTCul.et, EXTCul.fi, EXTCul.fr, EXTCul.gl, EXTCul.el,
				EXTCul.he, EXTCul.hi, EXTCul.id, EXTCul.is_, EXTCul.it, EXTCul.ja, EXTCul.ca, EXTCul.ko, EXTCul.hr, EXTCul.lv, EXTCul.lt, EXTCul.ms, EXTCul.mk, EXTCul.nl,
				EXTCul.no, EXTCul.fa, EXTCul.pl, EXTCul.pt, EXTCul.ro, EXTCul.ru, EXTCul.sv, EXTCul.sr, EXTCul.sk, EXTCul.sl, EXTCul.es, EXTCul.sw, EXTCul.th, EXTCul.cs,
				EXTCul.tr, EXTCul.uk, EXTCul.hu, EXTCul.vi, EXTCul.be
			};
		}

		//from google page https://cloud.google.com/translate/docs/languages
		public override List<string> createIETFs() {
			return googleIETFs;
		}

        public override void DoWork2(TrnReqRemote tr) {
			// Without a key no request is sent.
			if (string.IsNullOrEmpty(ApiKey)) {
				tr.Result = TranlateResultEnum.__NoAPIkey__;
				return;
			}

			try {
				//Due to the lack of tools that could identify S|HansZh and T|HantZh from IETF in the original component (CultureInfo), zh-CHS|CHT has been converted into zh-CN|TW just for this purpose
				if (tr.cp.Src.Name.Equals("zh-CHS"))
				    tr.cp = tr.cp.setSrc(CulFac.FromIETF("zh-CN", false));
				if (tr.cp.Tgt.Name.Equals("zh-CHS"))
				    tr.cp = tr.cp.setTgt(CulFac.FromIETF("zh-CN", false));

				if (tr.cp.Src.Name.Equals("zh-CHT"))
				    tr.cp = tr.cp.setSrc(CulFac.FromIETF("zh-TW", false));
				if (tr.cp.Tgt.Name.Equals("zh-CHT"))
				    tr.cp = tr.cp.setTgt(CulFac.FromIETF("zh-TW", false));

				// HTML-encoding comes first, then URL-encoding: "a<b" becomes "a&lt;b" and then
				// "a%26lt%3bb", so the text survives as a query parameter; the answer is
				// HTML-decoded below.
				string stxt = HttpUtility.UrlEncode(HttpUtility.HtmlEncode(tr.stxt));
				// zh-CN and zh-TW are sent whole, other cultures only up to the first hyphen, so
				// "pt-BR" is sent as "pt".
				string lng(Cul c) => c.Name == "zh-CN" || c.Name == "zh-TW" ? c.Name : c.Name.Split('-')[0];
				var http = (HttpWebRequest) WebRequest.Create(string.Format(
					(ConfigurationManager.AppSettings["GoogleBaseAddress"] ?? "https://www.googleapis.com") + "/language/translate/v2?key={0}&source={1}&target={2}&q={3}&callback=handleResponse",
					                                                        ApiKey, lng(tr.cp.Src), lng(tr.cp.Tgt), stxt));
				http.ContentType = "text/html; charset=utf-8";

				string translationPure;
				using (Stream data = http.GetResponse().GetResponseStream()) {
					using (StreamReader translationHtml = new StreamReader(data)) {
						translationPure = translationHtml.ReadToEnd();
					}
				}

				//4. tatsächeliche Übersetzung rausziehen
				if (translationPure == null) tr.Result = TranlateResultEnum.__invalid__;
				else if (translationPure.IndexOf("Text\": \"") != -1) //Normale Übersetzung
				{
					// Takes the text between the 8-character marker Text": " and the next double
					// quote; for "translatedText": "Hallo" the start lands on H and the end on the
					// closing quote, giving Hallo.
					string translation = HttpUtility.HtmlDecode(translationPure.Substring(translationPure.IndexOf("Text\": \"") + 8,
					                                                                      translationPure.IndexOf("\"", translationPure.IndexOf("Text\": \"") + 8) -
					                                                                      translationPure.IndexOf("Text\": \"") - 8));
					                                                    tr.Result = new TranslationResult(translation);
				} else if (translationPure.IndexOf("\"reason\": \"forbidden\"") != -1) //forbiddenfehler
				{
					// Error markers are tested only when no translation marker was found, in this
					// order; an unmatched response also ends as __invalid__.
					tr.Result = TranlateResultEnum.__forbidden__;
				} else if (translationPure.IndexOf("API key not valid") != -1) //invalid API-Key
				{
					tr.Result = TranlateResultEnum.__APIkeyinvalid__;
				} else if (translationPure.IndexOf("Daily Limit Exceeded") != -1) //daily limit exceeded
				{
					tr.Result = TranlateResultEnum.__limitexceeded__;
				} else if (translationPure.IndexOf("\"reason\": \"invalid\"") != -1) //invalid request
				{
					tr.Result = TranlateResultEnum.__invalid__;
				} else {
					tr.Result = TranlateResultEnum.__invalid__;
				}
			} catch (ThreadAbortException e) {
				// The runtime rethrows a ThreadAbortException at the end of this block, after the
				// result is set and the abort logged.
				tr.Result = TranlateResultEnum.__invalid__;
				ErrorManager.Write("Google translation thread aborted", ErrorType.Info);
			} catch (Exception e) {
				tr.Result = TranlateResultEnum.__invalid__;
			}
		}
	}
}
