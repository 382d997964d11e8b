/*
 * Carries a document, an event kind and a start and end position, all set once in the constructor
 * and read-only afterwards, for handlers of document events.
 */
using System;
using Telvinia.Component;
using Telvinia.Data;
using Telvinia.Data.Base;
namespace Telvinia.Data.RalroRix {
	public class DocEvArgs : EventArgs {
		public DocEvArgs(DocumentIF document, EnumDocEvent type, DocPosAbs start, DocPosAbs end) {
			Document = document;
			Type = type;
			Start = start;
			End = end;
		}
		public DocumentIF Document { get; private set; }
		public EnumDocEvent Type { get; private set; }
		public DocPosAbs Start { get; private set; }
		public DocPosAbs End { get; private set; }

		/// <summary>
		/// Type is not part of the text.
		/// </summary>
		public override string ToString() {
			return "[DocumentEventArgs: Document = {0}, Start = {1}, End = {2}]".exFmt(Document, Start, End);
		}
	}
}
