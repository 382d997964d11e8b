/*
 * Builds one shared list of code pages from CodePagesTexts.pages2 and looks them up by enum value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Resources {
	public class CodePageCollection {
		public static readonly CodePageCollection Instance = new CodePageCollection();

		private static List<CodePage> createPages() {
			List<CodePage> pages = new List<CodePage>();
			foreach ((String key, String lng) in CodePagesTexts.pages2.Keys) pages.Add(new CodePage(key, lng, CodePagesTexts.pages2[(key, lng)]));
			return pages;
		}

		private readonly List<CodePage> pages = createPages();

		private CodePageCollection() { }

		/// <summary>
		/// Casts the enum to a list index, so the enum's order must match the order createPages
		/// adds pages.
		/// </summary>
		public CodePage EnumToPage(CodePageEnum cp) => pages[(Int32)cp];
		public List<CodePage> EnumToPage(List<CodePageEnum> cp) => cp.Select(p => pages[(Int32)p]).ToList();
		/// <summary>
		/// Copies the list, but the CodePage objects in it stay shared.
		/// </summary>
		public List<CodePage> GetAllKnownPages() => new List<CodePage>(pages);
	}
}
