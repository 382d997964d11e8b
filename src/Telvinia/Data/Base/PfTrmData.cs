/*
 * Converts term data to and from one escaped string list. PfTrmData rejects both directions with
 * NotSupportedException. PfTrmDataEx writes ten fields in a fixed order and reads them back by
 * position.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public class PfTrmData : CvIF<TrmDataEx, string>
	{
		public string Vice(TrmDataEx d) { throw new System.NotSupportedException(); }
		public TrmDataEx Vers(string d) { throw new System.NotSupportedException(); }
		
		public static readonly PfTrmData I = new PfTrmData(); 
	}
	
	public class PfTrmDataEx : CvIF<TrmDataEx, string>
	{
		public string Vice(TrmDataEx d) {
			return PFEscProps.I.EncodeList(new string[] {
				d.Typ.ToString(), 
				d.Txt, d.Cul.IetfLanguageTag, d.Cat, d.POS.ToString(), d.Dsc,
				d.CreateDate.ToString(), d.CreateUser, d.ChangeDate.ToString(), d.ChangeUser });
		}
		/// <summary>
		/// The indexes must match the order Vice writes. The constructor's argument order differs
		/// from the list order, so positions 8 and 9 are passed before positions 6 and 7.
		/// </summary>
		public TrmDataEx Vers(string d) {
			var li = PFEscProps.I.DecodeListStr(d, true);
			return new TrmDataEx(
				ExtTermType.toEnumTermType(li[0]), li[1], li[8].exPrsDT(), li[9], li[6].exPrsDT(), li[7],
				CulFac.FromIETF(li[2], false), li[3], ExtPartOfSpeech.toEnumPOS(li[4]), li[5]);
		}
		public PfTrmDataEx() {}
		public static readonly PfTrmDataEx I = new PfTrmDataEx();
	}
}
