/*
 * Identifies a database server by host and port, using port 5432 when only a host is given.
 * Ordering, equality and hash code all work on the "Server:Port" string, so two instances with the
 * same host and port compare equal. The parameterless constructor leaves Server null and Port 0,
 * which gives ":0".
 */
using System;
using Telvinia.Component;
using exstr = Telvinia.Component.ExString;

namespace Telvinia.Data.Base
{

	public class ServerPort : IComparable<ServerPort>
	{
		public static readonly ServerPort zzz;
		public ServerPort(string s) : this(s, 5432)
		{ }
		public ServerPort(string s, int p)
		{
			Server = s;
			Port = p;
		}
		public ServerPort()
		{ }
		public string Server { get; private set; }
		public int Port { get; private set; }

		public override string ToString() => $"{Server}:{Port}";
		public int CompareTo(ServerPort other) => ToString().CompareTo(other.ToString());
		public override bool Equals(object obj) => obj is ServerPort other && CompareTo(other)==0;
		public override int GetHashCode() => StringComparer.CurrentCulture.GetHashCode(ToString());


		public static readonly ServerPort localdocker = new ServerPort("local.docker.pg");
		public static readonly ServerPort berlix2 = new ServerPort("dbhost2.example");
		public static readonly ServerPort zalberix2 = new ServerPort("127.0.0.1");


	}
}
