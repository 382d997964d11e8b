/*
 * Exception for a locked cell whose message joins a localized default text, an optional detail
 * from the caller and, only while a debugger is attached, the inner exception's full text.
 */
namespace Telvinia.TE.DataSource {
    using System;
    using System.Diagnostics;
    using Telvinia.Resources;

    public class LockedCellException : Exception {
        private readonly string message;
        private readonly Exception inner;

        public LockedCellException() {
            this.message = "";
            this.inner = null;
        }

        public LockedCellException(string message) {
            this.message = message;
            this.inner = null;
        }


        public LockedCellException(string message, Exception inner) {
            this.message = message;
            this.inner = inner;
        }


        public override string Message {
            get {
                string msg = ExLngTxts.ExlngDefTxt("exception.LockedCell");
                // Compared with the empty string only, so a null detail still appends ":\n" with
                // nothing after it.
                if (message != "") {
                    msg += ":\n" + message;
                }
                if (Debugger.IsAttached && inner != null) {
                    msg += "\n\n" + inner.ToString();
                }
                return msg;
            }
        }

        /// <summary>
        /// Reads the field set by the two-argument constructor; the other constructors leave it
        /// null.
        /// </summary>
        public Exception InnerException {
            get { return inner; }
        }
    }
}
