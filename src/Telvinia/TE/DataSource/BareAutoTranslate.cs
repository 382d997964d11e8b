using System;
using System.Data;


using Telvinia.Data.Base;
using Telvinia.AutoTranslation;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// One row object
	/// </summary>
	public class BareAutoTranslate : AbsBareOpDelegate
	{
		protected internal BulkOpAutoTranslate bulkOp;

		public override void rowDel(DataRow row, IBulkDelegateCallbackSource paraCB)
		{
			try
			{
				TEContentType ct = row.getCT();
				string rawSrc = StringOpsXML.TagXMLToTelviniaFT(ct, row.getTxtsRaw(paraCB.Callback.Culs).Src);
				
				frmAutoTranslate form = bulkOp.Dialog as frmAutoTranslate;

				if (!form.ReplaceExistingTexts)  // if replace existing texts not checked
				{
					string checkTarget = row.getTxtTT(paraCB.Callback.Culs.Tgt);
					if (checkTarget != "")
					{
						return;  // do not translate
					}
				}

				TrnReqRemote tr = new TrnReqRemote(rawSrc, bulkOp.at.cp);
				string translatedText = bulkOp.at.Translate(tr);
				if (translatedText == null)
				{
					// no key, limit exceeded, key invalid, ...: stops the run with the service's message
					throw new AutoTranslateException((int)tr.Result.Code, tr.Result.ErrorTxt());
				}

				if (ct.hasTags())
				{
					translatedText = StringOpsXML.XFerTags(ct, rawSrc, translatedText);
				}

				row.setTxtRaw(paraCB.Callback.Culs.Tgt, translatedText);

			}
			catch (AutoTranslateException)
			{
				throw;
			}
			catch (Exception)
			{
			}

		}

	}
}
