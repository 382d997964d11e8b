/*
 * Round trip of parameter text files through one workbook. Vice loads each .txt file matching the
 * pattern with CVCSToComOptPara, tags each row with its file name and row number, and saves all
 * rows to 02\allParFiles.xlsx. The raw file texts are kept in one encoded document property. Vers
 * reads 03\allParFiles.xlsx, groups the rows back by their tags and writes one file per input file
 * into 04, rebuilt from the stored raw text.
 */
using System;
using System.Collections.Generic;

using Telvinia.Component;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore
{
    public class OptParaActions
    {




        CVCSToComOptPara cv2 { get; }
        public bool owSrc { get; }
        public CulPair Cultures { get; }
        public string RootPath { get; }


        List<CommonCol> cols { get; }

        public OptParaActions(string pth, CulPair cp, bool owSrc)
        {
            this.Cultures = cp;
            this.RootPath = pth;
            this.owSrc = owSrc;
            // Source and target culture columns, in that order, are used for both the combined
            // workbook and the per-file documents.
            cols = new List<CommonCol>() { new CommonCol(this.Cultures.Src), new CommonCol(this.Cultures.Tgt) };
            cv2 = new CVCSToComOptPara(this.Cultures, owSrc);    
        }

        public void Vice(PrgSinkIF ps) => Vice(FileExtEnum.txt.CreateFileFilter(), ps);
        public void Vers(PrgSinkIF ps) => Vers(FileExtEnum.txt.CreateFileFilter(), ps);

        public void Vice(string pattern, PrgSinkIF ps)
        {
            var ProjektFilesFolder = new ProjektFilesFolderSrcTgtWrk(RootPath, "01", "02", pattern, true, FileExtEnum.txt, FileExtEnum.xlsx);

            List<CommonRow> allRows = new List<CommonRow>();
            Dictionary<string,string> fnToRaw = new Dictionary<string, string>();

            var fis = ProjektFilesFolder.getFilesIn();
            
            ExPrgSinkIF.Reset(ps,fis.Count);
            fis.ForEach(p1 =>
            {
               
                    var cd = cv2.Load(p1.FullName, ps);
                    int rowi = 0;

                    // Keeps each file's raw text under its file name; Dictionary.Add throws if two
                    // input files share a name.
                    fnToRaw.Add(p1.Name, cd.prps[DocPrpEnum.rawOriDoc]);
                    // rowi restarts at 0 for each file, so oriRowNo is the row's index within its
                    // own file.
                    cd.Rows.ForEach(p => allRows.Add(viceRow(p, p1.Name, rowi++)));
                    ps.Inc();
                


            });




            var fnOut = "allParFiles.xlsx";
            var fullOut = Path.Combine(RootPath, "02", fnOut);
      
            DocDic dic = new DocDic();
            dic.Add(DocPrpEnum.rawOriDoc, PFEscProps.I.EncodeDicStr(fnToRaw));
            var allParDoc = CommonDoc.fromFmtTE(
                dic
            , new SrcData(fnOut.exToList(), FmtEnum.PFTableEscaped)
            , cols, allRows);

            CvCsToComXlxTE.FilterNO.Save2(allParDoc, ps, fullOut, null);
            
        }


        CommonRow viceRow(CommonRow r, string fn, int rowi)
        {
            var dic = new RowDic();
            dic.Add(RowPrpEnum.oriFilename, fn);
            dic.Add(RowPrpEnum.oriRowNo, rowi.ToString());
            // rowid joins name and number without a separator, e.g. "a.txt" and 12 give "a.txt12".
            // The new row keeps only these three properties and the original cells.
            dic.Add(RowPrpEnum.rowid, fn + rowi.ToString());
            return new CommonRow(dic, r.Clls);
        }



        public void Vers(string pattern, PrgSinkIF ps)
        {
            var ProjektFilesFolder = new ProjektFilesFolderSrcTgtWrk(RootPath, "01", "02", pattern, true, FileExtEnum.txt, FileExtEnum.xlsx);
            var ProjektFilesFolderOut = new ProjektFilesFolderSrcTgtWrk(RootPath, "03", "04", pattern, true, FileExtEnum.txt, FileExtEnum.xlsx);

            var fnOut = "allParFiles.xlsx";
            var fullOut = Path.Combine(RootPath, "03", fnOut);

            var cdAll = CvCsToComXlxTE.FilterNO.Load(fullOut, ps);
            var dic = splitRows(cdAll);
            
            Dictionary<string, string> fnToRaw = new Dictionary<string, string>();
            fnToRaw = PFEscProps.I.DecodeDicStr(cdAll.prps[DocPrpEnum.rawOriDoc]);
        
            ProjektFilesFolder.getFilesIn().ForEach(
                p1 =>
                { 
                    var fileOut = Path.Combine(RootPath, "04", p1.Name);
                    // Input files without rows in the workbook are skipped and get no output file.
                    if (!dic.ContainsKey(p1.Name)) return;
                    
                    var rows = dic[p1.Name].Values.ToList();
                    // With owSrc, the translated text replaces the source text before saving.
                    if (owSrc) rows.ForEach(r => r.CopyTgtToSrc());
                    // Dictionary values have no guaranteed order, so the rows are sorted with
                    // BelnerenCommonrowPrpIntOriRow.A before saving.
                    rows.Sort(BelnerenCommonrowPrpIntOriRow.A);

                    DocDic fileDocPrps = new DocDic();
                    // Throws KeyNotFoundException if the workbook's stored dictionary has no raw
                    // text for this file name.
                    fileDocPrps.Add(DocPrpEnum.rawOriDoc, fnToRaw[p1.Name]);

                    var fileDoc = CommonDoc.fromFmtTE(fileDocPrps
                        ,new SrcData(p1.Name.exToList(), FmtEnum.PFTableEscaped)
                        ,cols, rows);
                    cv2.Save2(fileDoc, ps, fileOut, null);
                }

                );
        }


        Dictionary<string, Dictionary<int, CommonRow>> splitRows(CommonDoc cdAll)
        {
            Dictionary<string, Dictionary<int, CommonRow>> res =
                new Dictionary<string, Dictionary<int, CommonRow>>();

            foreach (var row in cdAll.Rows)
            {
                var fn = row.prps[RowPrpEnum.oriFilename];
                if (!res.ContainsKey(fn))
                    res.Add(fn, new  Dictionary<int, CommonRow>());

                // A row number that appears twice for one file makes Dictionary.Add throw, and a
                // non-numeric oriRowNo makes int.Parse throw.
                res[fn].Add(int.Parse(row.prps[RowPrpEnum.oriRowNo]), row);
            }

            return res;
        }



    }
}
