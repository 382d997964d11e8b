/*
 * Shared base for translation memories. It holds the in-memory TM, the current culture pair and
 * the technical source culture. It raises change and warning events. It turns the loaded rows into
 * plain source texts or text pairs, with progress and cancellation. Subclasses supply opening,
 * lookup, import and export, and entry edits for their storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
	public abstract class TranslationMemoryBase : TranslationMemoryIF, IDisposable
	{
		public event DataSourceWarningHandler DataSourceWarning;

		// Wird ausgelöst, wenn ein Eintrag im TM geändert wurde
		public event TMDataChangedEventHandler DataChangedEx;
		public event EventHandler DataChanged;
		/// <summary>
		/// The raisers use null-conditional invokes, so raising with no subscribers does nothing.
		/// </summary>
		protected virtual void OnDataChangedEx(TMDataChangedEventArgs args)
		{
			DataChangedEx?.Invoke(this, args);
		}

		protected virtual void OnDataChanged()
		{
			DataChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Looks up the localized text for textid, formats it with args through exFmt and passes
		/// the finished string to DataSourceWarning.
		/// </summary>
		protected internal virtual void OnDataSourceWarning(string textid, params object[] args)
		{
			DataSourceWarning?.Invoke(ExLngTxts.ExlngDefTxt(textid).exFmt(args));
		}

		#region Properties
		// Aktuelle Kulturpaar
		public CulPair cp { get; protected set; }
		// Aktuelle Technische Quellsprache
		public Cul TecSrcCul { get; protected set; }

		// True, wenn der TM geändert wurde und gespeichert werden muss
		public bool HasChanged { get; protected set; }
		public bool LockChanges { get; set; }

		/// <summary>
		/// im Arbeitsspeicher vorhandener TM
		/// </summary>
		public TMRawCacheIF LoadedTM { get; protected set; }
		#endregion


		public abstract Cul LoadMainCul { get; }
		public abstract string Name { get; }
		public abstract DictionaryType Type { get; }
		public abstract void Open(PrgSinkIF ps);
		public abstract void Open2(PrgSinkIF ps, CulPair cp);
		public abstract void PrepareTranslationMemory(Cul sourceculture);
		public abstract List<SimTrnTM> GetSimilarTranslations(PrgSinkIF worker, string text, TEContentType ct, CulPair cp2, bool Culonly, string projectname);
		public abstract int CreateEntries(PrgSinkIF ps, string prj, CulPair cp2, List<KeyValuePair<TEContentType, TxtPair>> doc);
		public abstract TmxBody ExportTmx();
		public abstract void ImportTmx(PrgSinkIF ps, TmxBody import);
		public abstract void UpdateEntry(TxtPair tp, TEContentType ct, CulPair cp2, string projectname);
		public abstract void RemoveEntry(Guid id);
		public abstract bool HasTemporaryEntries(string projectname);
		public abstract void ConvertTemporaryEntries(PrgSinkIF ps, string projectname);
		public abstract int LatestVersion { get; }

		/// <summary>
		/// No-op by default; stores that can reload override it.
		/// </summary>
		public virtual void Reload(PrgSinkIF ps, bool useChkCul)
		{
		}

		/// <summary>
		/// Resets progress to the row count and adds each row's source text after TagTelviniaRem.
		/// On cancellation it stops and returns the texts collected so far: with 100 rows and
		/// cancellation first seen on the 40th step, it returns 39 texts. A null LoadedTM throws at
		/// the first Rows access.
		/// </summary>
		public List<string> toRawTxts(PrgSinkIF ps, CulPair cp, bool useCulOnly)
		{
			var loaded = LoadedTM;
			ps.Reset("Generiere Quelltexte", loaded.Rows.Count);
			List<string> ret = new List<string>();
			for (int i = 0; i < loaded.Rows.Count; i++)
			{
				ps.Inc();
				if (ps.CancellationPending)
					break;
				TxtPair tp=loaded.Rows[i].TagTelviniaRem();
				ret.Add(tp.Src);
			}
			return ret;
		}

		/// <summary>
		/// Unlike toRawTxts, cancellation returns null instead of a partial list, so callers must
		/// check for null.
		/// </summary>
		public List<TxtPair> toRawTxtPairs(PrgSinkIF ps, CulPair cp, bool useCulOnly)
		{
			var loaded = LoadedTM;
			List<TxtPair> ret = new List<TxtPair>();
			ps.Reset("Generating TextPairs", loaded.Rows.Count);
			for (int i = 0; i < loaded.Rows.Count; i++)
			{
				ps.Inc();
				if (ps.CancellationPending)
				{
					return null;
				}
				ret.Add(loaded.Rows[i].TagTelviniaRem());
			}
			return ret;
		}

		#region IDisposable Members


		/// <summary>
		/// Nothing to release in the base; subclasses holding resources override it.
		/// </summary>
		public virtual void Dispose()
		{
		}
		#endregion
	}
}
