/*
 * Shared context handed to bulk row operations: session, translation memory, data source, row
 * access and filters. UI actions arrive as delegate fields, and subclasses supply rows, filters
 * and the data source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;


using Telvinia.Data.Base;
using Telvinia.TE.Components;
using Telvinia.TE.Forms;
using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// The base class, specific to the DShell and test
	/// </summary>
	public abstract class BulkDelegateCallBacksBase
	{
		public Action<Cursor> hSetCursor;
		public Action<bool> hSuspChg;
		//a callback with variable params
		public Action<WindowInfo, object[]> hNotify;
		public Func<bool, long> updateAutoTranslationTotalCharacters;

		public BulkDelegateCallBacksBase(SessionIF s, TranslationMemoryIF tm)
		{
			Session = s;
			this.tm = tm;
		}

		public abstract DataRow getRow(int rowi);

		/// <summary>
		/// Each call builds a new two-item list, source first, then target.
		/// </summary>
		public List<string> ColDisps
		{
			get
			{
				return new List<string>()
			{
				Culs.Src.DisplayName,
				Culs.Tgt.DisplayName
			}.ToList();
			}
		}

		public List<string> ColNames
		{
			get
			{
				return new List<string>()
				{
					Culs.Src.ColNameText,
					Culs.Tgt.ColNameText
				}.ToList();
			}
		}


		public DataRowCacheTrn Cache { get; set; }

		public TranslationMemoryIF tm { get; }

		public abstract int RowCount { get; }

		/// <summary>
		/// Read through DS.EffCuls on every access, so it follows the data source's current
		/// cultures.
		/// </summary>
		public CulPair Culs { get { return DS.EffCuls; } }

		public abstract List<FilterAbs<DataRow>> Filters { get; }
		public abstract void ClearFilters();
		public abstract bool HasFilters { get; }

		public SessionIF Session { get; }

		public SpellCheckGrid Spellcheck { get; set; }

		public SpellCheckDataGridView dgv { get; set; }

		public abstract DSIF DS { get; }

		/// <summary>
		/// hSetCursor must be assigned before this setter is used, because it is called without a
		/// null check.
		/// </summary>
		public Cursor Cursor { set { hSetCursor(value); } }

		/// <summary>
		/// Does nothing when hSuspChg is unset; Notify below behaves the same way for hNotify.
		/// </summary>
		public bool suspChanded
		{
			set
			{
				hSuspChg?.Invoke(value);
			}
		}
		public void Notify(WindowInfo wi, params object[] os)
		{
			hNotify?.Invoke(wi, os);
		}
	}
}
