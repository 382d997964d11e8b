/*
 * Splits each spreadsheet row's first and last cells into pieces at " - " and ": " separators. It
 * emits one OptSplitRow per piece, keyed by sheet, row and piece index. Vers groups consecutive
 * pieces of the same sheet and row, then rejoins them into the two columns given by
 * sheetToColDiff.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class CvXlxToOpt : CvDocAbs<XlxDocAgg, OptDoc>
    {
        private sheetToColDiff d;

        public CvXlxToOpt(sheetToColDiff d) : base(new CvConf(FileExtEnum.xlsx, FmtEnum.optima)) {
            this.d = d; 
            }

        public override OptDoc Vice(XlxDocAgg ds, PrgSinkIF upd, DocHook<XlxDocAgg, OptDoc> hook = null)
        {
            var d = ds.First;
            
            var dRows = new List<OptSplitRow>();
            foreach(var row in d.Rows)
            { 
                // Piece counter for this row, numbering its pieces 0, 1, 2 and so on in the key.
                int split = 0;
                (_, _, var srcStrs, var srcSeps) = getSepsNStrs(row.Clls.First().Value.ToString()) ;


                (_, _, var tgtStrs, var tgtSeps) = getSepsNStrs(row.Clls.Last().Value.ToString()) ;

                // When the source and target separator sequences differ, the pieces cannot be
                // paired, so only source pieces are kept, each with an empty target.
                if(!ExIenumerable.exEqual((p,q) => p == q, srcSeps, tgtSeps)) //fallback
                {
                    var rowsTmp = srcSeps.exZip(srcStrs, (sep, txt) => new OptSplitRow(new OptKey(row.k.sheet, row.k.row, split++), sep, txt, "")); 
                    dRows.AddRange(rowsTmp);
                }
                else 
                {
                    var rowsTmp = srcSeps.exZip(srcStrs, tgtStrs, (sep, src, tgt) => new OptSplitRow(new OptKey(row.k.sheet, row.k.row, split++), sep, src, tgt) );
                    dRows.AddRange(rowsTmp);
                }

            }
            return new OptDoc(d.sheetnames, d.Src.First, dRows);
        }

        (List<string> parts, List<List<string>> parts2, List<string> strs, List<string> seps) getSepsNStrs(string s)
        {
            var parts = s.exSplit(" - "); 
            var parts2 = parts.Select(p => p.exSplit(": ")).ToList(); 

            // Each text gets the separator that precedes it. For "A - B: C", parts are ["A","B:
            // C"] and separators flatten to ["", " - ", ": "] alongside texts ["A","B","C"].
            var sepsR2 = ExIenumerable.exToList("").exAddToList(" - ", parts.Count -1).Select(p => new List<string>(){p}).ToList();
            for(int i = 0; i < parts2.Count; i++ )
            { 
                sepsR2[i].exAddToList(": ", parts2[i].Count -1);
            }
            var seps = sepsR2.exDimFlatten().ToList();
            var strs = parts2.exDimFlatten().ToList();

            return (parts, parts2, strs, seps); 
        }


        public override XlxDocAgg Vers(OptDoc d, PrgSinkIF upd)
        {
            List<List<OptSplitRow>> rows = new List<List<OptSplitRow>>();
            var lastsheet = 0; 
            var lastrow = 0; 
            foreach(var r in d.Rows)
            {
                // Starts a new group when the sheet changes or the row number grows; otherwise the
                // piece joins the current row's group.
                if( 
                    ( lastsheet != r.key.sheet ) 
                    || ( lastrow < r.key.row ) 
                    )
                {
                    rows.Add(new List<OptSplitRow>() {r});
                }
                else 
                {
                    rows.Last().Add(r);
                }
                lastsheet = r.key.sheet;
                lastrow = r.key.row;
            }
            lastsheet = 0; 
            var rowsTmp = rows.Select(p => { 
                  lastsheet = p.First().key.sheet;
                  lastrow = p.First().key.row;
                  // The column numbers come from the sheet mapping, and each dictionary key is
                  // that number minus one.
                  var cs = this.d.SheetToCols[lastsheet];
                return new XlxRow(new XlxKey(lastsheet, lastrow), new SortedDictionary<int, string> { 
                         { cs[0] -1,   
                ExString.exJoin("", p.Select(p2 => p2.Sep+p2.culclls[0]).ToArray()) } ,
                        { cs[1] -1,       ExString.exJoin("", p.Select(p2 => p2.Sep+p2.culclls[1]).ToArray())}
                        }); 
                }).ToList(); 
            var dNrm3 = new XlxDoc(d.Sheetnames, null, d.Src.First, rowsTmp);
            return new XlxDocAgg(dNrm3);
        }
    }
} 
