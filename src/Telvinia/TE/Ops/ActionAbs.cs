/*
 * Runs export commands through a fixed pipeline: optionally reject an InvariantCulture target,
 * delete any old output file, then readData, procData and writData in that order, with logging and
 * timing around each step. Subclasses pass state along in their own fields: readData fills them,
 * procData reshapes them and writData turns them into the output file. ActionExportTerm adds
 * source and target culture resolution for terminology. ActionExportTermXlsxMulti drops term
 * groups with no target text and writes the rest to a spreadsheet. ActionExportTM loads a
 * translation memory cache, which the TMX and XLSX subclasses hand to their writers.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace Telvinia.TE.Ops
{
    /// <summary>
    /// The command context p supplies parameters, logger and timer. Each subclass supplies Cmd for
    /// log messages and the three pipeline steps.
    /// </summary>
    public abstract class ActionAbs
    {
        #region abstract
        abstract protected void readData();
        abstract protected void procData();
        abstract protected void writData(PrgSinkIF ps);
        abstract public string Cmd { get; }
        #endregion
        /// <summary>
        /// paras and l read through p on every access, so they reflect whatever p holds at that
        /// moment.
        /// </summary>
        public ShellParas paras { get { return p.paras; } }
        public CACmd p { get; private set; }
        public LoggerIF l { get { return p.l; } }
        /// <summary>
        /// Any DbException caused by a socket error or a timeout, and any bare SocketException,
        /// becomes consExcServerUnreachable, which CACmd turns into exit code -2. Other exceptions
        /// pass through unchanged.
        /// </summary>
        public TEMasterDBIF CreTEMaster()
        {
            try
            {
                return new TEMasterDB(paras.ServerPort, paras.credsDB, true);
            }
            catch (DbException ex) when (ex.InnerException is System.Net.Sockets.SocketException || ex.InnerException is TimeoutException)
            {
                throw new consExcServerUnreachable();
            }
            // a host name that does not resolve: Npgsql (under Mono) throws the SocketException of its look-up unwrapped
            catch (System.Net.Sockets.SocketException)
            {
                throw new consExcServerUnreachable();
            }
        }
        /// <summary>
        /// Each call opens a new master connection object and builds a factory from it, the
        /// action's prefix and the database name. The callers shown here dispose the factory with
        /// using.
        /// </summary>
        protected DbFacIF CreDBFac()
        {
            return ExtTEMasterDBIF.GetTelviniaDbFactory(
                CreTEMaster(), 
                prefix, 
                paras.dbname, 
                true);
        }
        public bool supportIVL { get; protected set; }
        public string prefix { get; protected set; }
        public ActionAbs(CACmd l, bool supportIVL, string prefix)
        {
            this.p = l;
            this.prefix = prefix;
            this.supportIVL = supportIVL;
        }
        public bool start()
        {
            return startWithLogging();
        }
        /// <summary>
        /// Runs the same steps as startWithLogging but logs only the write step, never touches the
        /// timer, and lets exceptions escape without wrapping them.
        /// </summary>
        public bool startWithoutLogging()
        {
            if (!supportIVL
            && paras.tgt.Equals(Cul.InvariantCulture))
            {
                throw new ArgumentException("InvariantCulture not supported");
            }
            using (var rd = new RemCon(paras.file.share))
            {
                // The existing output file is removed before any data is read, so a run that fails
                // later leaves no file from an earlier run.
                FileInfo fi = new FileInfo(paras.file.orig);
                if (fi.Exists)
                {
                    fi.Delete();
                }
            }
            // The order matters: readData fills the fields procData uses, and writData reads what
            // procData produced.
            readData();
            procData();
            l.logWritData(paras.file.orig);
            using (var r = new RemCon(paras.file.share))
            {
                // The write step receives PrgSinkDummy.I. None of the writData bodies shown here
                // use their sink argument.
                writData(PrgSinkDummy.I);
            }
            return true;
        }
        public bool startWithLogging()
        {
            //logging
            l.logBoth($"Starte {Cmd} von {paras.dbname}");
            // The shared timer is started before the culture check, so a rejected target is still
            // timed up to the catch block.
            p.timer.start();
            try
            {
                //spezifische Implementation:
                if (!supportIVL
                && paras.tgt.Equals(Cul.InvariantCulture))
                {
                    throw new ArgumentException("InvariantCulture not supported");
                }
                //load data:
                l.logRemData(paras.file.orig);
                using (var r = new RemCon(paras.file.share))
                {
                    FileInfo fi = new FileInfo(paras.file.orig);
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }
                }
                l.logReadData(paras.dbname);
                readData();
                l.logProgDone();
                //prcessing
                l.logProcData();
                procData();
                l.logProgDone();
                //write data
                l.logWritData(paras.file.orig);
                using (var r = new RemCon(paras.file.share))
                {
                    writData(PrgSinkDummy.I);
                }
                l.logProgDone();
                //logging
                p.timer.stop();
                l.logBoth($"{Cmd} erfolgreich");
                return true;
            }
            catch (Exception ex)
            {
                // Every exception is logged first. ConsExc instances are rethrown as they are.
                // Anything else stops the timer and is wrapped in consExcFailure, which CACmd maps
                // to exit code -3.
                l.logBoth(ex);
                if (ex is ConsExc)
                {
                    throw;
                }
                p.timer.stop();
                string message = $"Fehler {Cmd}";
                l.logBoth(message, LogLvl.Error);
                throw new consExcFailure(message, ex);
            }
        }
    }
    /// <summary>
    /// Base class for terminology exports. It uses an empty prefix, and i counts loaded items for
    /// progress output.
    /// </summary>
    public abstract class ActionExportTerm : ActionAbs
    {
        public int i { get; protected set; }
        /// <summary>
        /// Passed as a callback to loadTermCollv2. Each call logs the current value of i and then
        /// increments it.
        /// </summary>
        public void logCount()
        {
            l.logProgMed(i++);//screen to slow
        }
        public ActionExportTerm(CACmd l, bool supportIVL) : base(l, supportIVL, "")
        {
        }
        /// <summary>
        /// Resolves the cultures to export. If paras.src is InvariantCulture, it takes the database
        /// source culture; otherwise the two must match. The targets are all database cultures
        /// except the source, or only paras.tgt when that is a specific culture, which must exist.
        /// Example: the database has de, en and fr with source de. Target InvariantCulture gives
        /// [en, fr], target fr gives [fr], and addSrc gives [de, fr].
        /// </summary>
        protected List<Cul> checkCuls(DbFacIF dbf, DbConnection dbc, bool addSrc)
        {
            //check src
            Cul src = AdaDBTerm.I.GetSrcCul(dbf, dbc);
            if (paras.src == Cul.InvariantCulture)
            {
                // Writes the resolved source back into the shared paras, so later steps such as
                // the culture grouping and the spreadsheet header use it.
                paras.src = src;
            }
            if (!src.Equals(paras.src))
            {
                throw new ArgumentException("wrong terminology source culture");
            }

            //tgts
            List<Cul> tgts = AdaDBTerm.I.loadCuls(dbc);
            // Removing the source first keeps it out of the target list even when every culture is
            // requested.
            tgts.Remove(src);
            if (!paras.tgt.Equals(Cul.InvariantCulture))
            {
                if (!tgts.Contains(paras.tgt))
                {
                    throw new ArgumentException("target culture not present");
                }
                tgts = new List<Cul>() { paras.tgt };
            }
            if (addSrc)
            {
                tgts.Insert(0, src);
            }
            return tgts;
        }
    }
    /// <summary>
    /// Exports terminology to a spreadsheet. The factory creates it with exportID false, so no
    /// group column is written.
    /// </summary>
    public class ActionExportTermXlsxMulti : ActionExportTerm
    {
        public override string Cmd => ActionFactory.exportTermXlsx;
        public ActionExportTermXlsxMulti(CACmd l, bool exportID) : base(l, true)
        {
            this.exportID = exportID;
        }
        public bool exportID { get; protected set; }
        /// <summary>
        /// The code below reads each list with the source text at index 0 and the targets at
        /// indexes 1 to n, in the order of tgts.
        /// </summary>
        protected IEnumerable<KeyValuePair<Guid, List<string>>> getData(out List<Cul> tgts)
        {
            using (DbFacIF dbf = CreDBFac())
            {
                using (DbConnection dbc = dbf.OpenConnection(false))
                {
                    tgts = checkCuls(dbf, dbc, false); 
                    // paras.src is already resolved by checkCuls at this point, so grouping uses
                    // the database source culture.
                    return TermCollFacDB.I.loadTermCollv2(dbc, logCount).getCultureGroupedString(paras.src, tgts);
                }
            }
        }
        List<Cul> tgts;
        IEnumerable<KeyValuePair<Guid, List<string>>> dataraw;
        protected override void readData()
        {
            dataraw  = getData(out tgts);
        }
        Dictionary<Guid, List<string>> dataFiltered;
        /// <summary>
        /// Keeps only groups with at least one non-empty target text; the source at index 0 is not
        /// counted. With two targets, ["Haus", "", "house"] counts 1 and is kept, while ["Haus",
        /// "", ""] counts 0 and is dropped.
        /// </summary>
        protected override void procData()
        {
            int processed = 0;
            dataFiltered = new Dictionary<Guid, List<string>>();
            foreach (var kv in dataraw)
            {
                //drop rows without target translation
                int nonEmptyCount = 0;//count non empty translations
                for (int i = 0; i < tgts.Count; i++)
                {
                    if (!string.IsNullOrEmpty(kv.Value[i + 1]))
                    {
                        nonEmptyCount++;
                    }
                }
                if (nonEmptyCount > 0)
                {
                    // Dictionary.Add throws ArgumentException if a Guid appears twice in dataraw.
                    dataFiltered.Add(kv.Key, kv.Value);
                }
                l.logProgFast(processed++);// screen to slow
            }
        }
        protected override void writData(PrgSinkIF ps)
        {
            // The spreadsheet layout puts the header in row 5 and the data from row 6. Column 1
            // holds the group ID only when exportID is set.
            var data = SpreadSheetFac.OpenOrCreate(paras.file.orig, true, false);
            int row;
            //1 header
            int col = 1;
            if (exportID)
            {
                data.FirstSheet.SetValue(5, col++, "Gruppe");
            }
            data.FirstSheet.SetValue(5, col++, paras.src.DisplayName + " : " + paras.src.IetfLanguageTag);
            foreach (var cul in tgts)
            {
                data.FirstSheet.SetValue(5, col++, cul.DisplayName + " : " + cul.IetfLanguageTag);
            }
            //2 content
            row = 6;
            foreach (var kv in dataFiltered)
            {
                col = 0;
                if (exportID)
                {
                    data.FirstSheet.SetValue(row, ++col, kv.Key.ToString());
                }
                // Arguments are evaluated left to right, so the index uses col after the
                // increment. Without an ID, source column 1 maps to index 0. With an ID, the ID is
                // in column 1, the source is in column 2 (index 0), and the first target is in
                // column 3 (index 1).
                data.FirstSheet.SetValue(row, ++col, kv.Value[exportID ? col - 2 : col - 1]);//src from factory
                foreach (var cul in tgts)
                {
                    data.FirstSheet.SetValue(row, ++col, kv.Value[exportID ? col - 2 : col - 1]);
                }
                // Progress is logged as the zero-based data row, row minus 6.
                l.logProgMed(row - 6);//slow
                row++;
            }
            //format
            FormatterXlsxTMExport.All(data, paras.dbname.Substring(5), true, tgts.Count + 1, dataFiltered.Count());
            //save
            data.Save();
        }
    }
    /// <summary>
    /// Base class for translation memory exports. readData loads the cache into tm for the
    /// subclasses' writers. doJoin is true only when a join string was given, and neither subclass
    /// here passes one.
    /// </summary>
    public abstract class ActionExportTM : ActionAbs
    {
        protected TMRawCacheIF tm;
        readonly string join;
        public ActionExportTM(CACmd l, bool supportIVL, string join = null) : base(l, supportIVL, "")
        {
            this.join = join;
        }
        protected override void readData()
        {
            tm = getData2();
        }
        /// <summary>
        /// The factory is disposed when this returns; only the cache it produced is kept.
        /// </summary>
        protected TMRawCacheIF getData2()
        {
            using (DbFacIF dbf = CreDBFac())
            {
                return AdaDBTM.I.getData(dbf, paras.cp, l);
            }
        }
        public bool doJoin { get { return join != null; } }
    }
    public class ActionExportTMTmx : ActionExportTM
    {
        public override string Cmd => ActionFactory.exportTmTmx;
        public ActionExportTMTmx(CACmd l) : base(l, true)
        {
        }
        /// <summary>
        /// For each row, adds a null entry for every target culture the row lacks, so all rows
        /// cover tm.Culs.allTgts.
        /// </summary>
        void completeData()
        {
            int i = 0;
            foreach (TUIF zeile in tm.Rows)
            {
                l.logProgFast(i++);
                //add missing languages
                for (int i2 = 0; i2 < tm.Culs.allTgts.Count; i2++)
                {
                    if (!zeile.hasCul(tm.Culs.allTgts[i2]))
                    {
                        zeile.Add(tm.Culs.allTgts[i2], null);
                    }
                }
            }
        }
        protected override void procData()
        {
        }

        protected override void writData(PrgSinkIF ps)
        {
            // Only constructs AdaTMX with the output path, the source culture name and the
            // filtered rows. No further call is made on the instance.
            new AdaTMX(l, paras.file.orig, paras.src.Name, ExTMRawCache.FilterRows(tm));
        }
    }
    public class ActionExportTMXlsx : ActionExportTM
    {
        public override string Cmd => ActionFactory.exportTmXlsx;
        public ActionExportTMXlsx(CACmd l) : base(l, true)
        {
        }
        protected override void procData()
        {
            // nothing to do
        }

        protected override void writData(PrgSinkIF ps)
        {
            // Unlike the TMX writer, this writer also gets the whole cache and is driven
            // explicitly by WriteAll.
            new AdaTMXLX(paras.file.orig, tm ,l, ExTMRawCache.FilterRows(tm)).WriteAll();
        }
    }
}
