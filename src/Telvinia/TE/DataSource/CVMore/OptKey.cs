/*
 * Identifies a split part of a row within a sheet by three integers, written in the form
 * sheet:row:split.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;

namespace Telvinia.TE.DataSource.CVMore {
    public class OptKey : SheetRow {
        public override string ToString() => ExString.exJoin(":", new object[] { this.sheet, this.row, this.split });
        public int split { get; protected set; }
        public OptKey(int sheet, int row, int split) {
            this.sheet = sheet;
            this.row = row;
            this.split = split;
        }

        public OptKey(string[] ks) : this(int.Parse(ks[0]), int.Parse(ks[1]), int.Parse(ks[2])) { }
        /// <summary>
        /// Splits on ':' and parses the first three parts, so 2:15:1 gives sheet 2, row 15, split
        /// 1. Fewer than three parts throws IndexOutOfRangeException, a non-number throws
        /// FormatException, and extra parts are ignored.
        /// </summary>
        public OptKey(string k) : this(k.Split(':')) { }
    }
}
