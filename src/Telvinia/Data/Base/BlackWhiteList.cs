/*
 * Indexes list entries by file so they can be counted and looked up per file and per number. Every
 * entry added to BlackWhiteList goes into three places: Rows, a per-file list, and a per-file
 * BlackWhiteListFileGrp keyed by its INumber. The three views stay in step only when entries come
 * in through Add. Looking up an unknown file name through an indexer, Contains(file, no) or
 * CntEntAll fails with KeyNotFoundException from the sorted dictionaries rather than returning
 * null or zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BlackWhiteListFileGrp
    {
        /// <summary>
        /// Sorted by the default string comparer, so numeric keys order as text: "10" comes before
        /// "9".
        /// </summary>
        private SortedDictionary<string, BlackWhiteListEntry> ents = new SortedDictionary<string, BlackWhiteListEntry>();

        public BlackWhiteListEntry this[string winid]
        {
            get
            {
                return ents[winid];
            }
        }

        public void Add(string id, BlackWhiteListEntry ent)
        {
            ents.Add(id, ent);
        }
        public int Count { get { return ents.Count; } }
        public IEnumerable<string> Keys { get { return ents.Keys; } }
        /// <summary>
        /// Yields each entry's ImgName in key order, not in insertion order.
        /// </summary>
        public IEnumerable<string> ImgNames { get { return ents.Select(p => p.Value.ImgName); } }

        public bool ContainsKey(string s)
        {
            return ents.ContainsKey(s);
        }
    }


    public class BlackWhiteList : DocAbs<BlackWhiteListEntry>
    {
        /// <summary>
        /// Each list in entss is added in turn, entry by entry, through Add, so the per-file
        /// indexes are built alongside Rows.
        /// </summary>
        public BlackWhiteList(string file, params List<BlackWhiteListEntry>[] entss) : base(new SrcData(file.exToList(), FmtEnum.streichliste_v1_jca))
        {
            Rows = new List<BlackWhiteListEntry>();
            foreach (var xs in entss)
            {
                foreach (var x in xs)
                {
                    Add(x);
                }
            }
        }

        public BlackWhiteList(string file, List<BlackWhiteListEntry> ents) : this(file, ents.exToArray())
        {
        }

        SortedDictionary<string, List<BlackWhiteListEntry>> FileToSEs { get; } = new SortedDictionary<string, List<BlackWhiteListEntry>>();
        /// <summary>
        /// Keyed by entry File, then by INumber. A second entry with the same File and INumber
        /// makes BlackWhiteListFileGrp.Add throw ArgumentException, after that entry has already
        /// been put into Rows and FileToSEs.
        /// </summary>
        SortedDictionary<string, BlackWhiteListFileGrp> FileToImgToSEs { get; } = new SortedDictionary<string, BlackWhiteListFileGrp>();

        public void Add(BlackWhiteListEntry se)
        {
            Rows.Add(se);

            if (!FileToSEs.ContainsKey(se.File))
                FileToSEs.Add(se.File, new List<BlackWhiteListEntry>());
            FileToSEs[se.File].Add(se);

            if (!FileToImgToSEs.ContainsKey(se.File))
                FileToImgToSEs.Add(se.File, new BlackWhiteListFileGrp());
            FileToImgToSEs[se.File].Add(se.INumber, se);
        }

        public int CntEntAll(string file)
        {
            return FileToImgToSEs[file].Count;
        }

        public int CntEntAll(string file, Func<string, bool> prd)
        {
            // Counts the INumber keys of the file that pass prd; the entries themselves are not
            // examined.
            return FileToImgToSEs[file].Keys.Where(p => prd(p)).Count();
        }

        public bool Contains(string file)
        {
            return FileToImgToSEs.ContainsKey(file);
        }
        public bool Contains(string file, string no)
        {
            return FileToImgToSEs[file].ContainsKey(no.ToString());
        }

        public BlackWhiteListEntry this[string fn, string no]
        {
            get
            {
                return FileToImgToSEs[fn][no];
            }
        }

        public List<string> Files
        {
            get
            {
                // Returns a new list of the file names in sorted order.
                return FileToSEs.Keys.ToList();
            }
        }

        public BlackWhiteListFileGrp this[string fn]
        {
            get
            {
                return FileToImgToSEs[fn];
            }
        }
    }
}
