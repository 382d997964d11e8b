/*
 * Two text sinks that implement CharSinkIF2: CharSinkFile2 writes each piece of text straight to a
 * file, and CharSinkSB collects it in memory. FNPair is a plain source/target pair of strings.
 */
using System;
using System.IO;
using System.Text;

namespace Telvinia.Component
{
	public class FNPair:SrcTgtPair<string>
	{
		public FNPair(string s,string t):base(s,t)
		{
		}
	}
	public class CharSinkFile2 : CharSinkIF2,IDisposable
	{
		private readonly StreamWriter sw;
		/// <summary>
		/// The StreamWriter constructor creates fn or overwrites it. AutoFlush pushes every Append
		/// to disk at once.
		/// </summary>
		public CharSinkFile2(string fn) {
			sw = new StreamWriter(fn);
			sw.AutoFlush = true;
		}

		public void Append(string s) {
			sw.Write(s);
		}

		public void Append(char s) {
			sw.Write(s);
		}
		public void Dispose() {
			sw.Flush();
			sw.Dispose();
		}
	}
	internal class CharSinkSB : CharSinkIF2, IDisposable
	{
		public StringBuilder sb { get; protected set; }

		public CharSinkSB() {
			sb = new StringBuilder();
		}

		public void Append(string s) {
			sb.Append(s);
		}

		public void Append(char s) {
			sb.Append(s);
		}
		/// <summary>
		/// There is nothing to release, and the collected text stays readable through sb.
		/// </summary>
		public void Dispose() {
		}
	}
}
