/*
 * Abstract base that builds a language-tag list from createIETFs on first access and converts it
 * to Cul objects; each value is then cached in its private field.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Web;

namespace Telvinia.AutoTranslation {
	public abstract class test {
		/// <summary>
		/// culture allowed for this service as per IETF 
		/// </summary>

		private List<string> _IETFs;

		protected List<string> IETFs {
			get {
				return _IETFs ?? (_IETFs = createIETFs());
			}
		}

		private List<Cul> _Culs;

		public List<Cul> Culs {
			get {
				return _Culs ?? (_Culs = EXTCul.StringToCul(IETFs));
			}
		}

		public abstract List<string> createIETFs();
	}
}
