/*
 * Contract for parsing a string into a TIATagParserResult.
 */
namespace Telvinia.TE.DataSource {
	public interface TIATagParserIF {
		TIATagParserResult Parse(string s);
	}
}
