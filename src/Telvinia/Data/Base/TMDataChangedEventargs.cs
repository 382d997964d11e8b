/*
 * Carries the translation units affected by a TM change and the kind of change; both are set in
 * the constructor and only subclasses can reset them.
 */
namespace Telvinia.Data.Base {
	public class TMDataChangedEventArgs {
		public TMDataChangedEventArgs(TUIF[] data, TMDataChangeActions action) {
			this.Data = data;
			this.Action = action;
		}

		public TUIF[] Data {
			get;
			protected set;
		}

		public TMDataChangeActions Action {
			get;
			protected set;
		}
	}
}
