/*
 * Lists three CSV quoting modes, with fixed values 0 to 2.
 */
namespace Telvinia.TE.DataSource {
	using Telvinia.Data.Base;
	using Telvinia.UIForms;
	using Telvinia.UIForms.TE;

	public enum CSVQuote {
		never = 0,
		always = 1,
		necessity = 2
	}
}
