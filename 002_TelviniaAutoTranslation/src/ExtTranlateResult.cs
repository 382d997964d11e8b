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
				[TranlateResultEnum.UnknownError] = "WindowAutoTranslationContext.UnknownError",
				[TranlateResultEnum.TextEmpty] = "WindowAutoTranslationContext.TextEmpty",
				[TranlateResultEnum.CultureUnavailable] = "WindowAutoTranslationContext.CultureUnavailable",
				[TranlateResultEnum.langListMissing] = "WindowAutoTranslationContext.langListMissing",
				[TranlateResultEnum.TranslationImpossible] = "WindowAutoTranslationContext.TranslationImpossible",
                [TranlateResultEnum.WrongAPIKey] = "WindowAutoTranslationContext.InvalidAPIkey",
				[TranlateResultEnum.Forbidden] = "WindowAutoTranslationContext.Forbidden",
				[TranlateResultEnum.LimitExceeded] = "WindowAutoTranslationContext.LimitExceeded",
				[TranlateResultEnum.NoAPIKey] = "WindowAutoTranslationContext.NoAPIkey",
				[TranlateResultEnum.TooManyRequests] = "WindowAutoTranslationContext.TooManyRequests",
				[TranlateResultEnum.TooLarge] = "WindowAutoTranslationContext.TooLarge"
			};

		private static readonly string defaultErrorkey = "WindowAutoTranslationContext.UnknownError";
	}
}
