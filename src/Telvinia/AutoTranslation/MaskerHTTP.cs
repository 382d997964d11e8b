using System.Web;

namespace Telvinia.AutoTranslation {
	/// <summary>
	/// masks a text for use as value of a http query parameter (URL encoding, UTF-8)
	/// </summary>
	public class MaskerHTTP {
		public string enmask(string s) => HttpUtility.UrlEncode(s);
	}
}
