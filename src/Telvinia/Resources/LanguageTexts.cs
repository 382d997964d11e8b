/*
 * Loads a DTD-validated XML file of tagged entries, each with one translation per language, into a
 * map from tag to culture to text. It then serves lookups and writes the texts into Windows Forms
 * controls. Loading records each language it meets in Culs and gives every loaded entry an empty
 * DEFAULT text when it has none. Lookups use the current culture, set through SetLanguage or
 * CurrentCulture, and fall back to DEFAULT; the Localize methods build each key as prefix, dot,
 * item name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Telvinia.Resources
{
	public class LanguageTexts
	{
		public const string DTD = "  <!ELEMENT languagetexts (ltext+)>\n  <!ELEMENT ltext (translation+)>\n  <!ATTLIST ltext tag ID #REQUIRED>\n  <!ELEMENT translation (#PCDATA)>\n  <!ATTLIST translation lang CDATA #REQUIRED>";

		public const string ROOTNAME = "languagetexts";

		public const string TRANSLATIONENTRY = "ltext";

		public const string ATTR_TAG = "tag";

		public const string TRANSLATIONNODE = "translation";

		public const string ATTR_LANG = "lang";

		private readonly Dictionary<string, Dictionary<CultureInfo, string>> textcollection = new Dictionary<string, Dictionary<CultureInfo, string>>();

		/// <summary>
		/// Starts as the thread's culture, which need not be among Culs; lookups then fall back to
		/// DEFAULT.
		/// </summary>
		private CultureInfo current = CultureInfo.CurrentCulture;

		/// <summary>
		/// When set, missing keys come back from the one-argument GetTextX as the key itself
		/// instead of an empty string.
		/// </summary>
		public static bool DONTFETCHTEXTS = false;

		public static CultureInfo DEFAULT = new CultureInfo("en-GB");

		public static LanguageTexts DefaultTexts = null;

		public List<CultureInfo> Culs { get; private set; }

		public int CulCnt => Culs.Count;

		public string Filename { get; private set; }

		public CultureInfo CurrentCulture
		{
			get
			{
				return current;
			}
			set
			{
				// A culture with the same IETF tag counts as unchanged, so setting the current one
				// again never throws; any other culture must already be loaded.
				if (!value.IetfLanguageTag.Equals(current.IetfLanguageTag))
				{
					if (!Culs.Contains(value))
					{
						throw new ArgumentException("Language does not exist");
					}
					current = value;
				}
			}
		}

		private Dictionary<CultureInfo, string> this[string key] => textcollection[key];

		/// <summary>
		/// Snapshot of the keys taken at the end of each load; keys added later through AddEmpty
		/// are missing here and from Count.
		/// </summary>
		public string[] TranslationKeys { get; private set; }

		public string[] GetTxts(string key)
		{
			return (from p in Culs
			select GetTextX(key, p)).ToArray();
		}

		public int Count => TranslationKeys.Length;

		public bool ConKey(string key)
		{
			if (key != null)
			{
				return textcollection.ContainsKey(key);
			}
			return false;
		}

		/// <summary>
		/// Dictionary.Add throws on a key that already exists, so the loader checks ConKey first.
		/// </summary>
		public Dictionary<CultureInfo, string> AddEmpty(string s)
		{
			Dictionary<CultureInfo, string> dictionary = new Dictionary<CultureInfo, string>();
			textcollection.Add(s, dictionary);
			return dictionary;
		}

		public LanguageTexts(string filename)
			: this()
		{
			LoadTranslations(filename);
		}

		public LanguageTexts(FileStream filestream)
			: this()
		{
			LoadTranslations(filestream);
		}

		private LanguageTexts()
		{
			Culs = new List<CultureInfo>();
		}

		/// <summary>
		/// Matches a loaded culture by any of its names or ISO and Windows codes, so "de", "deu"
		/// and "de-DE" all resolve once de-DE is loaded; the first match in load order wins.
		/// </summary>
		private CultureInfo GetCulture(string language)
		{
			foreach (CultureInfo cul in Culs)
			{
				if (cul.Name == language || cul.NativeName == language || cul.DisplayName == language || cul.EnglishName == language || cul.ThreeLetterISOLanguageName == language || cul.TwoLetterISOLanguageName == language || cul.ThreeLetterWindowsLanguageName == language)
				{
					return cul;
				}
			}
			return null;
		}

		public void LoadTranslations(FileStream filestream)
		{
			XmlReaderSettings settings = new XmlReaderSettings
			{
				ProhibitDtd = false,
				ValidationType = ValidationType.DTD,
				XmlResolver = null
			};
			XPathNavigator xPathNavigator;
			using (XmlReader xmlReader = XmlReader.Create(filestream, settings))
			{
				xPathNavigator = new XPathDocument(xmlReader).CreateNavigator();
			}
			XPathNodeIterator entries = xPathNavigator.Select("languagetexts/ltext");
			while (entries.MoveNext())
			{
				// Entries whose tag is already loaded, or that have no child nodes, are skipped,
				// so the first entry for a tag wins.
				if (entries.Current.Evaluate("string(@tag)") is string tag && !ConKey(tag) && entries.Current.HasChildren)
				{
					Dictionary<CultureInfo, string> dictionary = AddEmpty(tag);
					XPathNodeIterator translations = entries.Current.Select(TRANSLATIONNODE);
					while (translations.MoveNext())
					{
						if (translations.Current.Evaluate("string(@lang)") is string lang)
						{
							string value = FixRemoveLeadingTabsLineWiese(translations.Current.Value);
							// An unknown language is created from the attribute text and added to
							// Culs; a name CultureInfo does not know makes the constructor throw.
							CultureInfo cur = GetCulture(lang);
							if (cur == null)
							{
								cur = new CultureInfo(lang);
								Culs.Add(cur);
							}
							if (!dictionary.ContainsKey(cur))
							{
								dictionary.Add(cur, value);
							}
						}
					}
					// Guarantees the DEFAULT fallback that both GetTextX overloads index into.
					if (!dictionary.ContainsKey(DEFAULT))
					{
						dictionary.Add(DEFAULT, "");
					}
				}
			}
			TranslationKeys = textcollection.Keys.ToArray();
			Filename = filestream.Name;
		}

		/// <summary>
		/// Splits on line breaks, strips leading tabs per line and rejoins with CRLF; for example
		/// "\n\tA\r\n\t\tB" becomes "\r\nA\r\nB".
		/// </summary>
		public string FixRemoveLeadingTabsLineWiese(string s)
		{
			var arr = s.Replace("\r\n", "\n").Split('\n');
			for (int i = 0; i < arr.Count(); i++)
			{
				arr[i] = arr[i].TrimStart('\t');
			}

			return string.Join("\r\n", arr);

		}

		public void LoadTranslations(string filename)
		{
			using (FileStream filestream = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				LoadTranslations(filestream);
			}
		}

		public void SetLanguage(string language)
		{
			CultureInfo cul = GetCulture(language);
			if (cul == null)
			{
				throw new ArgumentException("Language does not exist");
			}
			CurrentCulture = cul;
		}

		public string GetTextX(string key)
		{
			if (!ConKey(key))
			{
				return DONTFETCHTEXTS ? key : "";
			}
			// Uses the current culture's text when the entry has one, otherwise the DEFAULT text
			// added at load.
			string text = this[key][(this[key].ContainsKey(current)) ? current : DEFAULT];
			// the key stands for a text the file does not hold
			return DONTFETCHTEXTS && text == "" ? key : text;
		}

		public string GetText2(string prefix, string key)
		{
			return GetTextX(prefix + "." + key);
		}

		/// <summary>
		/// Unlike the one-argument overload, this returns null for a missing key, ignores
		/// DONTFETCHTEXTS, and throws when the culture was never loaded.
		/// </summary>
		public string GetTextX(string key, CultureInfo culture)
		{
			if (!Culs.Contains(culture))
			{
				throw new ArgumentException("Language does not exist");
			}
			if (!ConKey(key))
			{
				return null;
			}
			return this[key][(this[key].ContainsKey(culture)) ? culture : DEFAULT];
		}

		public void LocalizeToolstripItem(ToolStripItem item, string pre)
		{
			// Unnamed items keep their text, but their drop-down items are still visited.
			if (!string.IsNullOrEmpty(item.Name))
			{
				item.Text = getTxtOrPrevious(item.Text, pre, item.Name);
			}
			if (item is ToolStripDropDownItem toolStripDropDownItem)
			{
				ToolStripItemCollection dropDownItems = toolStripDropDownItem.DropDownItems;
				foreach (ToolStripItem item2 in dropDownItems)
				{
					LocalizeToolstripItem(item2, pre);
				}
			}
		}

		public void LocalizeToolstrip(ToolStrip strip, string pre)
		{
			strip.Text = getTxtOrPrevious(strip.Text, pre, strip.Name);
			foreach (ToolStripItem item in strip.Items)
			{
				LocalizeToolstripItem(item, pre);
			}
		}

		/// <summary>
		/// An empty result keeps the previous text; with DONTFETCHTEXTS set, a missing key returns
		/// the key itself, which is non-empty and so replaces the text.
		/// </summary>
		private string getTxtOrPrevious(string prv, string pre, string key)
		{
			string text = GetText2(pre, key);
			if (!string.IsNullOrEmpty(text))
			{
				return text;
			}
			return prv;
		}

		internal void LocalizeControl2(Control control, string pre)
		{
			if (!(control is TextBoxBase textBox) || textBox.ReadOnly) // an input box holds the user's text
			{
				control.Text = getTxtOrPrevious(control.Text, pre, control.Name);
			}
			foreach (Control control2 in control.Controls)
			{
				if (control2 is ToolStrip)
				{
					LocalizeToolstrip(control2 as ToolStrip, pre);
				}
				else
				{
					LocalizeControl2(control2, pre);
				}
			}
			// Grid column headers are not child controls, so they are localized here by column
			// name; InvalidateColumn redraws each changed header.
			if (!(control is DataGridView dataGridView))
			{
				return;
			}
			DataGridViewColumnCollection columns = dataGridView.Columns;
			foreach (DataGridViewColumn item in columns)
			{
				item.HeaderText = getTxtOrPrevious(item.HeaderText, pre, item.Name);
				item.DataGridView.InvalidateColumn(item.Index);
			}
		}
	}
}
