using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.RalroRix {
	[Serializable()]
	internal class LineManager : LineManagerIF {

		public override string ToString() {
			return " - ".exJoin(Lines.Select(p => p.ToString()));
		}

		private List<int> Lines { get; set; }
		public LineManager(List<int> ls = null) {
			Lines = ls ?? new List<int>();
		}

		/// <summary>
		/// Number of lines in this document.
		/// </summary>
		public int LineCount {
			get { return Math.Max(1, Lines.Count); }
		}

		/// <summary>
		/// Total length of all lines in document.
		/// </summary>
		public int TotalLength {
			get {
				var len = 0;
				for (int i = 0; i < Lines.Count; ++i) {
					len += Lines[i];
				}
				return len;
			}
		}

		/// <summary>
		/// Clears the line manager.
		/// </summary>
		public void Clear() {
			Lines.Clear();
		}

		/// <summary>
		/// Adds a line with given length.
		/// </summary>
		public void Add(int i) {
			Lines.Add(i);
		}

		/// <summary>
		/// Adds given length onto the length of line at position
		/// </summary>
		public void Insert(int line, int length) {
			if (length == 0)
				return;

			if (line == Lines.Count)
				Lines.Add(length);

			else if (line < LineCount && line > -1) {
				Lines[line] = Lines[line] + length;
			}
			else throw new ArgumentOutOfRangeException("line");
		}

		/// <summary>
		/// Increases the line manager for one line and decreases the lines that
		/// are cut of the current line.
		/// </summary>
		public void InsertNewLine(int line, int column) {
			if (line + 1 > LineCount) {
				Lines.Add(0);
				return;
			}

			int len = Lines[line];
			Lines.Insert(line + 1, len - column);
			Lines[line] = column;
		}

		/// <summary>
		/// Decreases the lines length at line.
		/// </summary>
		public void Remove(int line, int length) {
			if (length > 0 && line < LineCount) {
				if (length > Lines[line]) {
					Lines.RemoveAt(line);
					return;
				}

				Lines[line] = Lines[line] - length;
			}
		}

		/// <summary>
		/// Concat lines at position first and second.
		/// </summary>
		public void ConcatLines(int first, int second) {
			int sec = Lines[second];
			Lines[first] = Lines[first] + sec;
			Lines.RemoveAt(second);
		}

		/// <summary>
		/// Returns the length of a line without carriage return and line feed.
		/// </summary>
		public int GetLengthWONLCR(int line) {
			if (line >= LineCount)
				throw new ArgumentOutOfRangeException("line", line,
						"Line exceeds the total amount of lines.");

			return Lines[line];
		}

		/// <summary>
		/// Returns the length of the line including carriage return and line feed.
		/// </summary>
		public int GetLengthW_NLCR(int line) {
			if (line >= LineCount)
				throw new ArgumentOutOfRangeException("line", line,
						"Line exceeds the total amount of lines.");

			return Lines[line] + 2;
		}

		public LineManagerIF Clone() {
			return new LineManager(new List<int>(Lines));
		}

	}
}
