/*
 * Turns a translation result code into readable text. The code is looked up in a map from codes to
 * resource keys, and the key's text is fetched with ExlngDefTxt. Any code missing from the map
 * gets the unknown-error key, so a new enum value still yields text.
 */
using System.Collections.Generic;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.AutoTranslation {
    public static class ExtTranlateResult {
		/// <summary>
		/// convert some specific results to a human readable text
		/// </summary>
		/// <param name="res"></param>
		/// <returns></returns>
		public static string ErrorTxt(this TranslationResult res) =>
			ErrorCodeToKey.ContainsKey(res.Code) ? ErrorCodeToKey[res.Code].ExlngDefTxt() : defaultErrorkey.ExlngDefTxt();

		/// <summary>
		/// resource ids for errors
		/// </summary>
		private static readonly SortedDictionary<TranlateResultEnum, string> ErrorCodeToKey =
			new SortedDictionary<TranlateResultEnum, string> {
				[TranlateResultEnum.__unknownError__] = "WindowAutoTranslationContext.UnknownError",
				[TranlateResultEnum.__noText__] = "WindowAutoTranslationContext.TextEmpty",
				[TranlateResultEnum.__cultureUnavailable__] = "WindowAutoTranslationContext.CultureUnavailable",
				[TranlateResultEnum.__langListMissing__] = "WindowAutoTranslationContext.langListMissing",
				[TranlateResultEnum.__translationImpossible__] = "WindowAutoTranslationContext.TranslationImpossible",
                [TranlateResultEnum.__APIkeyinvalid__] = "WindowAutoTranslationContext.InvalidAPIkey",
				[TranlateResultEnum.__forbidden__] = "WindowAutoTranslationContext.Forbidden",
				[TranlateResultEnum.__limitexceeded__] = "WindowAutoTranslationContext.LimitExceeded",
				[TranlateResultEnum.__NoAPIkey__] = "WindowAutoTranslationContext.NoAPIkey",
				[TranlateResultEnum.__Toomanyrequests__] = "WindowAutoTranslationContext.TooManyRequests",
				[TranlateResultEnum.__Toolarge__] = "WindowAutoTranslationContext.TooLarge"
			};

		/// <summary>
		/// Used for codes missing from the map; it is the same key that __unknownError__ maps to.
		/// </summary>
		private static readonly string defaultErrorkey = "WindowAutoTranslationContext.UnknownError";
	}
}
