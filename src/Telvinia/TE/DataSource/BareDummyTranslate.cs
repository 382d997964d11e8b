/*
 * Fills a row's target with a dummy translation of its source. getNewTgt splits the source with
 * the content type's string detector and lets the model build text from vl1. It returns (target,
 * vl2, vl1comp), or all nulls when the row is skipped or the model throws. rowDel writes only a
 * non-null target.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// One row object
	/// </summary>
	public class BareDummyTranslate : AbsBareOpDelegate
	{
		/// <summary>
		/// Evaluated on every Model read, and left null by the parameterless constructor, so it
		/// must be assigned before getNewTgt runs.
		/// </summary>
		protected internal Func<DummytranslateModelBase> Modelg;

		public BareDummyTranslate(Func<DummytranslateModelBase> mg)
		{
			this.Modelg = mg;
		}

		public BareDummyTranslate()
		{
		}

		protected DummytranslateModelBase Model => Modelg();

		/// <summary>
		/// Get the new target text. Uses the stock DummyTranslate
		/// 
		/// </summary>
		/// <param name="ct"></param>
		/// <param name="src"></param>
		/// <returns> the new target text
		/// </returns>
		public ValueTuple<string, List<TxtSec02>, List<TxtSec02>> getNewTgt(TEContentType ct, string src)
		{
			return getNewTgt(ct, new TxtPair(src, ""));
		}

		public ValueTuple<string, List<TxtSec02>, List<TxtSec02>> getNewTgt(TEContentType ct, TxtPair tp)
		{
			StrDetectIF sd = StringOpsXML.getStrDetect(ct);

			List<TxtSec02> vl1, vl1comp, vl2;
			// Only the count returned for the target is used; a positive count means existing
			// target content.
			int tagInTgt = sd.Detect(tp.Tgt,
				out _, out _, out _, out _, out _, out _, out _);
			sd.Detect2(tp.Src, out vl1, out vl1comp, out vl2);

			// Existing target content blocks the dummy text unless the model allows replacing it.
			if (tagInTgt > 0 && !Model.ReplaceExisting)
			{
				return new ValueTuple<string, List<TxtSec02>, List<TxtSec02>>(null, null, null);
			}

			try
			{
				string tgt = Model.DummyTranslate(vl1);
				return new ValueTuple<string, List<TxtSec02>, List<TxtSec02>>(tgt, vl2, vl1comp);
			}

			catch (Exception)
			{

			}

			// Reached only when DummyTranslate throws.
			return new ValueTuple<string, List<TxtSec02>, List<TxtSec02>>(null, null, null);
		}

		private void newVersion(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			TEContentType ct = row.getCT();
			TxtPair tpraw = row.getTxtsRaw(paraCB.Callback.Culs);
			// A null target means the row is not applicable, so nothing is written.
			string rawTgt = getNewTgt(ct, tpraw).Item1;
			if (rawTgt == null)
				//not applicable
				return;
			try
			{
				row.setTxtRaw(paraCB.Callback.Culs.Tgt, rawTgt);
			}
			catch (LockedCellException)
			{
				// A locked cell is passed on to the caller; any other write failure is swallowed
				// for this row.
				throw;
			}
			catch (Exception)
			{
			}
		}

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			this.newVersion(row, paraCB);
		}

	}
}
