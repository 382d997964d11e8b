/*
 * Converts between a set of JSON files, one per language, and a LokDoc table in which each row is
 * a key path with one text per file. Vice walks each file's object tree, joins nested property
 * names into paths, and merges the texts that different files give for the same path into one row.
 * Vers works per culture: it gathers the rows that have a text for that culture's file, rebuilds
 * the nesting through a RowAgg tree, and emits one JSON object per file. Only strings and objects
 * are accepted as JSON values.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class CvJsonToLok : CvDocAbs<JDocAgg, LokDoc>
    {
        /// <summary>
        /// Separator between path segments, also used by CvLokToCom to rebuild paths.
        /// </summary>
        public const char SEP = '/';

        public static readonly CvJsonToLok I = new CvJsonToLok();
        
        public CvJsonToLok() : base(new CvConf (Telvinia.Component.FileExtEnum.json, FmtEnum.lokalise))
        {
        }
        
        public override LokDoc Vice(JDocAgg d, Telvinia.Component.PrgSinkIF ps, DocHook<JDocAgg, LokDoc> hook = null)
        {
            // The BelnerenPth comparer makes equal paths from different files land on the same
            // row. Example: en.json {"a":{"b":"Hi"}} and de.json {"a":{"b":"Hallo"}} give one row
            // for path a, b holding en.json: Hi and de.json: Hallo.
            Dictionary<Pth, LokRow> rows = new Dictionary<Telvinia.Component.Pth, LokRow>(BelnerenPth.I);
            d.Keys.ForEach(sub => viceObj(sub, d[sub], ref rows, new Pth(SEP)));
            // The culture comes from the first two characters of each file key, so en.json gives a
            // neutral en culture; a key shorter than two characters throws.
            List<Cul> culls = d.Keys.Select(p => CulFac.FromIETFNeutral(p.Substring(0, 2), false)).ToList();
            // The document is named after the first file key, and an empty aggregate throws here.
            LokDoc doc = new LokDoc(d.Keys.First(), culls);
            doc.Rows.AddRange(rows.Values);
            return doc;
        }

        /// <summary>
        /// The recursion carries the path of the current object; each string value either starts
        /// the row for that path plus the property name or adds this file's text to it.
        /// </summary>
        private void viceObj(string file, JObj j, ref Dictionary<Pth, LokRow> rows, Pth p)
        {
            foreach(KeyValuePair<string, J> p1 in j.props)
            {
                Pth pth = p.Append(p1.Key);
                var str = p1.Value as JStr;
                var obj = p1.Value as JObj;
                if(str != null)
                {
                    if(!rows.ContainsKey(pth))
                        rows.Add(pth, new LokRow(new Dictionary<string, string> {{file, str.s}}, pth));
                    else
                    {
                        rows[pth].FileToClls.Add(file, str.s);
                    }
                   
                }
                else if (obj != null)
                {
                    viceObj(file, obj, ref rows, pth);
                }
                else
                {
                    // Any value that is neither JStr nor JObj stops the whole conversion.
                    throw new System.Exception($"cannot parsed {p1.Value.GetType().Name}");
                }
            }
        }
        /// <summary>
        /// Each culture's file key is its LngStr plus .json, and rows with no text under that key
        /// are left out of that file. Example: for de, only the rows that hold a de.json text are
        /// nested under an empty root and written as de.json.
        /// </summary>
        public override JDocAgg Vers(LokDoc d, Telvinia.Component.PrgSinkIF ps)
        {
            Dictionary<string, JDoc> jdocs = new Dictionary<string, JDoc>();
            foreach(var cul in d.culs.Select(p => p.LngStr).ToList())
            {
                var k = cul + ".json";
                Dictionary<Pth, LokRow> rs = new Dictionary<Telvinia.Component.Pth, LokRow>();
                foreach(var row in d.Rows)
                    if(row.FileToClls.ContainsKey(k))
                        rs.Add(row.Pth, row);
                // The root has the empty path, so every row path lies below it.
                RowAgg rowAgg = new RowAgg(PthFac.Empty(SEP));
                foreach(var l in rs)
                    rowAgg.Insert(l.Value);
                var obj = buildJObjFromAggs(k, new JObj(), rowAgg);
                var jdoc = new JDoc(k, obj);
                jdocs.Add(k,  jdoc);
            }

            return new JDocAgg(jdocs);
        }

        /// <summary>
        /// Each child that holds a row becomes a string property named by its segment, and each
        /// child with no row becomes a nested object built by recursion. A path that is both a text
        /// and the parent of other texts throws, and so does a node with nothing under it.
        /// FileToClls[file] always finds its entry, because Vers inserted only rows that hold that
        /// file.
        /// </summary>
        private JObj buildJObjFromAggs(string file, JObj o, RowAgg agg)
        {
            // Reached only when the node passed in carries a row itself; children that hold rows
            // are handled in the loop below without recursion.
            if(agg.Row != null)
            {
                if(agg.aggs.Count > 0) throw new System.Exception("row with sub rows " + agg.Pth);
                o.props.Add(agg.Pth.LastOrEmpty, new JStr (agg.Row.FileToClls[file]));
            }
            else
            {
                // A culture with no texts at all throws here, since its root has no children.
                if(agg.aggs.Count < 1) throw new System.Exception("empty node " + agg.Pth);
                foreach(var p1 in agg.aggs)
                {
                    if(p1.Value.Row == null)
                    {
                        if(p1.Value.aggs.Count < 1) throw new System.Exception("empty node " + p1.Value.Pth);
                        o.props.Add(p1.Key, buildJObjFromAggs(file, new JObj(), p1.Value));
                    }
                    else
                    {
                        if(p1.Value.aggs.Count > 0) throw new System.Exception("row with sub rows " + p1.Value.Pth);
                        o.props.Add(p1.Key, new JStr (p1.Value.Row.FileToClls[file]));
                    }
                }
            }

            return o;
        }
        /// <summary>
        /// Tree node for one path: Row is set when a LokRow ends at exactly this path, and aggs
        /// maps the next segment to a child node.
        /// </summary>
        class RowAgg
        {
            public LokRow Row { get; private set; }
            public Telvinia.Component.Pth Pth { get; private set; }
            public string seg { get; private set; }
            public Dictionary<string, RowAgg> aggs { get; private set; }

            internal RowAgg(Telvinia.Component.Pth p)
            {
                this.Pth = p; this.seg = p.LastOrEmpty;this.aggs = new Dictionary<string, RowAgg>();
            }
            internal RowAgg(LokRow r) : this(r.Pth) { this.Row = r; }

            bool allowInsert(LokRow r)
            {
                return this.Row == null || this.Row.Pth.isAncestor(r.Pth);
            }

            bool allowInsertDirect(LokRow r)
            {
                return this.Pth.isChild(r.Pth);
            }

            /// <summary>
            /// Moves down one segment per level, creates intermediate nodes without a row as
            /// needed, and attaches the row at the node for its last segment. Example: inserting
            /// a/b/c at the root creates a, then a/b, then a leaf c under a/b. A later insert of
            /// a/b fills the row of the existing a/b node, and a second a/b/c throws a row clash.
            /// </summary>
            public void Insert(LokRow r)
            {
                if(!this.Pth.isAncestor(r.Pth))
                    throw new System.Exception(r.Pth.i1 + " is not ancestor of " + this.Pth.i1);
                Telvinia.Component.Pth subPth = this.Pth.SubtractFromFrnt(r.Pth);
                string k = subPth.FirstOrEmpty;
                if(subPth.Count == 1)
                {
                    if(!this.aggs.ContainsKey(k))
                        this.aggs.Add(k, new RowAgg(r));
                    else if(this.aggs[k].Row == null)
                        this.aggs[k].Row = r;
                    else
                        throw new System.Exception("row clash " + this.aggs[k].Pth + " = " + r);
                    return;
                }
                if(!this.aggs.ContainsKey(k))
                    this.aggs.Add(k, new RowAgg(this.Pth.Append(k)));
                this.aggs[k].Insert(r);
            }
        }
    }
}
