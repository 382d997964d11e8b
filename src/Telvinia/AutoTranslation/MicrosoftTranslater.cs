/*
 * Translates through the Microsoft Translator V1 HTTP service: DoWork2 posts the HTML-encoded text
 * as a UTF-8 body, with source and target languages in the query string, and HTML-decodes the
 * whole response as the translation. The language list comes from the GetLanguages call, one tag
 * per response line, fetched on first access of Culs. A failed fetch yields null, which DoWork2
 * reports as __langListMissing__.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Telvinia.AutoTranslation {
	public class MicrosoftTranslater : BaseTranslater {
		public override TranslationServices Service => TranslationServices.Microsoft;

		public MicrosoftTranslater() : base(null) { }

		public override void DoWork2(TrnReqRemote tr) {
			if (Culs == null || Culs.Count == 0) {
				tr.Result = new TranslationResult(TranlateResultEnum.__langListMissing__);
				return;
			}

			try {

				var http = (HttpWebRequest) WebRequest.Create(
					(ConfigurationManager.AppSettings["MicrosoftBaseAddress"] ?? "https://api.microsofttranslator.com") + "/V1/Http.svc/Translate?appId=YOUR_APP_ID&from=" + CultureToLanguage(tr.cp.Src) + "&to="+CultureToLanguage(tr.cp.Tgt));
				http.Method = "POST";
				http.ContentType = "text/plain";

				string stxt = HttpUtility.HtmlEncode(tr.stxt);

				// Encode POST body in UTF-8
				byte[] block = Encoding.UTF8.GetBytes(stxt);

				// ContentLength must be the byte count, not the string length, and set before the
				// request stream opens; in UTF-8 a character such as 'ü' takes two bytes.
				http.ContentLength = block.Length;
				using (Stream postStream = http.GetRequestStream()) {
					postStream.Write(block, 0, block.Length);
				}

				string translationPure;
				using (Stream data = http.GetResponse().GetResponseStream()) {
					using (StreamReader translationHtml = new StreamReader(data)) {
						translationPure = translationHtml.ReadToEnd();
					}
				}

				//Recode Pure Translation + use HtmlDecode to go for save.
				string translation = HttpUtility.HtmlDecode(translationPure);

				tr.Result = new TranslationResult(translation);
			} catch (ThreadAbortException e) {
				tr.Result = new TranslationResult(TranlateResultEnum.__invalid__);
				ErrorManager.Write("Microsoft translation aborted", ErrorType.Info);
			} catch (Exception e) {
				tr.Result = new TranslationResult(TranlateResultEnum.__invalid__);
			}
		}

		//IETF tags retrieved from the GetLanguages endpoint of the service
		public override List<string> createIETFs() {
			try {
				List<string> ll = new List<string>();
				using (StreamReader Stream = new StreamReader(WebRequest.Create(
						(ConfigurationManager.AppSettings["MicrosoftBaseAddress"] ?? "http://api.microsofttranslator.com") + "/V1/Http.svc/GetLanguages?appId=YOUR_APP_ID").GetResponse()
					.GetResponseStream())) {
					while (!Stream.EndOfStream) ll.Add(Stream.ReadLine());
				}
				return ll;
			} catch (Exception e) {
				return null;
			}
		}
	}
}
