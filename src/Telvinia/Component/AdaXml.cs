/*
 * Writes an XmlElement tree as hand-formatted text: preamble lines first, then each element with
 * its attributes, indentation and children. The public constructor sends everything through the
 * private one into a StreamWriter over a MemoryStream, then appends that buffer to file fn. Text
 * and whitespace nodes are copied as they are, and any other node kind inside an element is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using X = System.Xml;
using Telvinia.Resources;

namespace Telvinia.Component {
	public class AdaXml : IDisposable {
		public XmlWriterSettings settings { get; private set; }

		public int indent { get; private set; }

		public StreamWriter sw { get; private set; }

		public bool disposeWriter { get; private set; }

		private readonly IEnumerable<string> preamble;

		public AdaXml(XmlWriterSettings settings, IEnumerable<string> preamble, XmlElement n, string fn) : this(settings, preamble, n, new StreamWriter(new MemoryStream()), true) {
			var ms = sw.BaseStream as MemoryStream;
			ms.Seek(0, SeekOrigin.Begin);
			// Append mode adds to the end of an existing file or creates a new one. FileShare.Read
			// lets other readers open the file while it is being written.
			using (var fs = File.Open(fn, FileMode.Append, FileAccess.Write, FileShare.Read)) {
				ms.WriteTo(fs);
				ms.Flush();
				fs.Flush();
			}
			ms.Dispose();
		}

		private AdaXml(XmlWriterSettings settings, IEnumerable<string> preamble, XmlElement n, StreamWriter sw, bool dispose = false) {
			this.settings = settings;
			this.preamble = preamble;
			this.sw = sw;
			disposeWriter = dispose;
			writePreamble();
			writeElem(n);
			sw.Flush();
		}

		private void writePreamble() {
			foreach (var item in preamble) {
				// Strips leading and trailing CR and LF characters from each preamble line, then
				// ends it with exactly one CRLF.
				write(item.Trim("\r\n".ToArray()) + "\r\n");
			}
		}

		private void write(string s) {
			sw.Write(s);
		}

		private void WriteNL() {
			write(S.ENL);
		}

		private void WriteIndent() {
			for (int a = 0; a < indent; a++) {
				write(settings.IndentChars);
			}
		}

		private void writeAtt(XmlAttribute a) {
			write(" " + a.Name);

			if (a.Value != null) {
				// Escape turns <, >, &, quote and apostrophe into entities, so the value cannot
				// close the double-quoted attribute early.
				write($"=\"{System.Security.SecurityElement.Escape(a.Value)}\"");
			}
		}

		private void dispatchNode(XmlNode n) {
			if (n is XmlText) {
				writeText(n as XmlText);
			} else
				if (n is XmlWhitespace) {
				writeWS(n as XmlWhitespace);
			} else
				if (n is XmlElement) {
				writeElem(n as XmlElement);
			}
		}

		private void writeWS(XmlWhitespace n) {
			write(n.InnerText);
		}

		private void writeText(XmlText n) {
			write(n.OuterXml);
		}

		private void writeElem(XmlElement n) {
			try {
				WriteIndent();
				write("<" + n.Name);

				if (n.Attributes != null) {
					foreach (XmlAttribute a in n.Attributes) {
						writeAtt(a);
					}
				}
				write(">");

				// Text directly after the opening tag stays on the same line. Any other first
				// child, or no child at all, starts on a new line.
				if (!(n.FirstChild is XmlText)) {
					WriteNL();
				}
				// indent is the nesting depth. With IndentChars of two spaces, depth 2 writes four
				// spaces.
				indent++;

				foreach (XmlNode nn in n.ChildNodes) {
					dispatchNode(nn);
				}

				indent--;


				// Matches the check above: when the last child is text, the closing tag follows it
				// on the same line without indentation.
				if (!(n.LastChild is XmlText)) {
					WriteIndent();
				}

				write("</" + n.Name + ">");
				WriteNL();
			} catch (Exception) {
			}
		}
		public void Dispose() {
			if (disposeWriter && !(sw.BaseStream is MemoryStream)) { sw.Dispose(); }
		}
	}
}
