/*
 * Defines a row that pairs a workbook key with its cell texts, and a document of such rows. The
 * document also carries the culture header and the sheet names, and its source is built from a
 * single file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {

    public class RowDocXlx {

        public XlxKey key { get; private set; }
        /// <summary>
        /// Recomputed from the key on every read.
        /// </summary>
        public String id => "{0}".exFmt(key);

        /// <summary>
        /// The params form turns the text array into a list and hands it to the list constructor.
        /// </summary>
        public RowDocXlx(XlxKey key, params String[] txts) : this(key, txts.ToList()) {}

        public RowDocXlx(XlxKey key, List<String> txts) {
            this.key = key;
            this.culclls = txts;
        }
        public List<string> culclls { get; private set; }
    }

    public class DocXlxGrp : DocAbs<RowDocXlx> {
        public List<Cul> Head { get; protected set; }
        public List<String> SheeetNames { get; private set; }

        public DocXlxGrp(int cnt, List<Cul> culs, String fn, List<String> sheetnames, List<RowDocXlx> rows) : base(new SrcData(fn.exToList(), FmtEnum.xlxgrp)) {
            Head = culs;
            Rows = rows;
            SheeetNames = sheetnames;
        }
    }
}
