/*
 * Immutable user name and password pair. It is read from a JSON file's first document or from a
 * named entry in INIT.sd.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public class Creds
	{
		public const string KeyHCR = "hcrlocal";
		public const string KeyMBE = "mbelocal";
		public const string pgberlix = "pg";
		public const string pglocal = "pglocal";
		public const string zzz = null;

		/// <summary>
		/// Each access looks the key up again; nothing is cached.
		/// </summary>
		public static Creds hcr => INIT.sd.getCredsByKey(KeyHCR);
		public static Creds mbe => INIT.sd.getCredsByKey(KeyMBE);
		public static Creds pgpg => INIT.sd.getCredsByKey(pgberlix);
		public static Creds pgpw => INIT.sd.getCredsByKey(pglocal);

		public static Creds FromFile(string fn) => FromDoc(CvCsToJson.I.exLoadFromFile<JDocAgg>(fn, null).First);

		/// <summary>
		/// Reads the JSON fields Name and Passphrase.
		/// </summary>
		public static Creds FromDoc(JObj j) => new Creds(j.getJStr("Name"), j.getJStr("Passphrase"));

		public Creds(string un, string pw) => (this.un, this.pw) = (un, pw);

		/// <summary>
		/// The setters return a new instance and leave this one unchanged.
		/// </summary>
		public Creds setPW(string pw) => new Creds(un, pw);
		/// <summary>
		/// The argument becomes the user name, despite its parameter name.
		/// </summary>
		public Creds setUN(string pw) => new Creds(pw, this.pw);

		public string un { get; }
		public string pw { get; }
	}
}
