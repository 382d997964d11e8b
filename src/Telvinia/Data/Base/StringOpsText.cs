using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
	public class StringOpsText : StringOpsBase
    {
		private StringOpsText() : base(StringOpsFmtTagsNone.I)
        {}
		public override TEContentType CT => TEContentType.Text;
        public override List<(string, string)> MappingToTELVINIA => EmptyToEmpty.Mapping;
		public override List<(string, string)> MappingToEmpty => EmptyToEmpty.Mapping;
		public override string FldRemOrNativeToTelvinia(string s, bool remTags) => s;
		public override string FmtRemOrNativeToTelvinia(string s, bool remFmts) => s;
		public override string ReplaceTag(string s, string rep) => s;
		public override string ReplaceNum(string s, string rep) => s;
		public override string ReplaceFmt(string s, string rep) => s;
		public override string FmtsTelviniaToNative(string s, List<object> nodes) => s;
        public override TxtPair ConvertTelviniaTagsToNative(TxtPair tp, List<object> nodes)
            => tp;
		public override string ConvertText(string s) => s;
		public override List<object> GetTags(string s) => new List<object>();
		public override string xferTags(string src, string tgt) => tgt;

		public override string transitiveTranslation(string s, TxtPair tpl)
		{
			// An exact match with the template source returns the template target unchanged.
			if (s == tpl.Src) return tpl.Tgt;

			NumSplitPair splNew = StringOpsNum.getNumSplit(tpl);
			NumSplit splOld = StringOpsNum.getNumSplit(s);
			// If s has no numbers, the template target is returned with its digits removed.
			if (splOld.NumCnt==0) return StringOpsNum.RemoveDigits(tpl.Tgt);
			System.Text.StringBuilder newStr = new System.Text.StringBuilder();
			int numItem = 0; // item number within the translated template
			bool isNumber = false;
			for (int i = 0; i <= tpl.Tgt.Length - 1; i++)
			{
				char ch = tpl.Tgt[i];
				if (ExChar.exIsDigit(ch) && splOld.NumCnt != 0)
				{
					// A run of consecutive digits counts as one number. Only its first digit
					// appends a replacement and advances numItem, and the rest of the run is
					// dropped, so "Seite 12 von 40" yields items 0 and 1.
					if (!isNumber)
					{
						isNumber = true;
						if (!splNew.Src.NumsEqAll)
						{
							int newPos = StringOpsNum.getNumSplitTgtIndTextual(splNew, numItem);
							// If no position is found, or the position lies past the numbers of s,
							// that number is left out.
							if (newPos != -1 && newPos < splOld.NumStrs.Count)
								newStr.Append(splOld.NumStrs[newPos]);
						}
						else if (splOld.NumStrs.Count>0) newStr.Append(splOld.NumStrs[0]);
						numItem++;
					}
				}
				else
				{
					newStr.Append(ch);
					isNumber = false;
				}
			}
			return newStr.ToString();
		}

		public static readonly StringOpsText I = new StringOpsText();
	}



}
