/*
 * Immutable record of a connected client: user, client GUID, connection ids and login time, with
 * ToString giving "user: guid".
 */
namespace Telvinia.Data.Base {
	using System;

	public class ConClient {
		public override string ToString() {
			return string.Format("{0}: {1}", User, ClientID);
		}

		public ConClient(string user, Guid clientID, int conID, int curConID, DateTime login) {
			User = user;
			ClientID = clientID;
			ConID = conID;
			CurConID = curConID;
			LoginTime = login;
		}

		public string User {
			get;
		}

		public Guid ClientID {
			get;
		}

		public int ConID {
			get;
		}

		public int CurConID {
			get;
		}

		public DateTime LoginTime {
			get;
		}
	}
}
