/*
 * Converts parameter text files. CvLinesToOptPara reads a file's lines into OptParas by pairing
 * numbered "#id =text" lines, and writes the pairs back into the original lines. CvOptParaToCom
 * maps OptParas to and from a two-column CommonDoc whose cells carry the id and line number. The
 * raw file text travels along as Document and rawOriDoc, so untouched lines can be restored.
 * DataOptFacTalkLoaderSaver reads the FactoryTalk quotation settings from JSON.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CvOptParaToCom : CvDocAbs<OptParas, CommonDoc>
    {
        public CvOptParaToCom() : base(CvConf.getToCommon(Data.Base.FmtEnum.optPara))
        {
        }
        public override OptParas Vers(CommonDoc d, PrgSinkIF ps)
        {
            // The first two document cultures are taken as source and target.
            var cc = new CulPair(d.Culs[0], d.Culs[1]);
            var ret = new OptParas(d.Src.First, d.prps[DocPrpEnum.rawOriDoc], cc);
            ret.Rows.AddRange(d.Rows.Select(versRow).ToList());
            return ret;
        }
        public override CommonDoc Vice(OptParas d, PrgSinkIF ps, DocHook<OptParas, CommonDoc> hook = null)
        {
            var ch = new CommonHead();
            ch.Add(d.CulPair.Src);
            ch.Add(d.CulPair.Tgt);
            var dd = new DocDic();
            dd.Add(DocPrpEnum.rawOriDoc, d.Document);
            var r = d.Rows.Select(viceRow).ToList();
            return CommonDoc.fromFmtOther(dd, d.Src, ch.Clls, r);
        }
        OptParaRow versRow(CommonRow p)
        {
            var s = p.Clls[0];
            var t = p.Clls[1];
            // Cell 0 is the source and cell 1 the target; both must hold integer oriID and oriLine
            // values.
            return new OptParaRow(s.getInt(CllPrpEnum.oriID), t.getInt(CllPrpEnum.oriID), s.getInt(CllPrpEnum.oriLine), t.getInt(CllPrpEnum.oriLine), s.txt, t.txt);
        }
        CommonRow viceRow(OptParaRow p)
        {

            return new CommonRow(null, new List<CommonCll>()
      {
        new CommonCll(new CllDic(new List<(CllPrpEnum,string)>() { (CllPrpEnum.oriID, p.IDPair.Src.ToString()),
          (CllPrpEnum.oriLine, p.LinePair.Src.ToString())  }), p.TxtPair.Src),
        new CommonCll(new CllDic(new List<(CllPrpEnum,string)>() { (CllPrpEnum.oriID, p.IDPair.Tgt.ToString()),
          (CllPrpEnum.oriLine, p.LinePair.Tgt.ToString()) }), p.TxtPair.Tgt)
      });
        }
    }
    public class CvLinesToOptPara : CvDocAbs<LinesDocAgg, OptParas>
    {
        public CvLinesToOptPara(CulPair cp, bool owSrc) : base(new CvConf(FileExtEnum.txt, FmtEnum.optPara))
        {
            this.cp = cp;
            this.owSrc = owSrc;
        }
        CulPair cp { get; }
        public bool owSrc { get; }

        public override LinesDocAgg Vers(OptParas d, PrgSinkIF ps)
        {
            // Starts from the original text split at "\r\n", so line indexes match the ones Vice
            // recorded.
            var ret = new LinesDoc(d.Src.First, d.Document.exSplit("\r\n"));
            if (owSrc)
            {
                // With owSrc, the source lines are rewritten too. Each changed line is rebuilt as
                // "#id =text", e.g. id 203 and "Speed" give "#203 =Speed". Target lines are
                // written afterwards, so they win where both share a line.
                d.Rows.Select(p => new { Line = p.LinePair.Src, Old = $"#{p.IDPair.Src} ={p.TxtPair.Src}"  }).ToList().exForEach(p => ret.Rows[p.Line] = p.Old);
            }
            d.Rows.Select(p => new { Line = p.LinePair.Tgt, Old = $"#{p.IDPair.Tgt} ={p.TxtPair.Tgt}"  }).ToList().exForEach(p => ret.Rows[p.Line] = p.Old);
            return new LinesDocAgg(d.Src.First, ret);
        }
        public override OptParas Vice(LinesDocAgg ds, PrgSinkIF ps, DocHook<LinesDocAgg, OptParas> hook = null)
        {
            var d = ds.First;
            int linei = 0;
            // Numbers all lines from 0 and keeps those that start with '#' followed by digits.
            var parLines = d.Rows.Select(linetxt => (linei++, linetxt)).Where(p => rxNumStart.IsMatch(p.linetxt)).ToList();
            var idToContent = new Dictionary<int, (int da,string txt)>();
            parLines.ForEach(p => idToContent.ExAdd(viceLine(p)));
            var ret = new OptParas(ds.Src.First, d.Ori, cp);
            // Ids from 201 are used when id 201 exists; otherwise ids from 101 are used.
            if (idToContent.ContainsKey(201)) ret.Rows.AddRange(getFromOffset(201, idToContent));
            else ret.Rows.AddRange(getFromOffset(101, idToContent));
            return ret;
        }
        /// <summary>
        /// Pairs source id o+i with target id o+20+i for i from 0 to 10; with o=201 that is 201/221
        /// up to 211/231. A pair is yielded only when both ids exist, so incomplete pairs are
        /// dropped without notice.
        /// </summary>
        IEnumerable<OptParaRow> getFromOffset(int o,Dictionary<int, (int da, string txt)> idToContent)
        {
            for (int i = 0; i < 11; i++)
            {
                if (idToContent.ContainsKey(o + i) && idToContent.ContainsKey(o + 20 + i))
                {
                    yield return new OptParaRow(o + i, o + 20 + i, idToContent[o + i].da, idToContent[o + 20 + i].da, idToContent[o + i].txt, idToContent[o + 20 + i].txt);
                }
            }

        }
        public (int id, (int da, string txt)) viceLine((int line, string txt) val) => viceLine(val.line, val.txt);
        public (int id, (int da, string txt)) viceLine(int line, string p)
        {
            // For example, "#205 =Text" gives id 205, rest " =Text" and text "Text". A matched
            // line that does not go on with " =" makes the throw raise NullReferenceException and
            // stops the load.
            var id = rxNumStart.Match(p).ToString();
            int idNO = int.Parse(id.Substring(1));
            var rest = p.Substring(id.Count());
            if (!rest.StartsWith(" ="))  throw null;
            return (idNO, (line, rest.Substring(2)));
        }
        static Regex rxNumStart { get; } = new Regex(@"^#[0-9]+", RegexOptions.Compiled);
    }


    public class OptParaRow
  {
    public override string ToString() => $"{IDPair}/{LinePair}/{TxtPair}/";
    public IntPair IDPair { get; }
    public IntPair LinePair { get; }
    public TxtPair TxtPair { get; }
    public OptParaRow(int sid, int tid, int sline, int tline, string src, string tgt) : this(new IntPair(sid,tid), new IntPair(sline,tline), new TxtPair(src, tgt) ) { }
    public OptParaRow(IntPair idp, IntPair linep, TxtPair tp)
    {
      IDPair = idp;
      LinePair = linep;
      TxtPair = tp;
    }
  }
  public class OptParas : DocAbs<OptParaRow>
  {
    public CulPair CulPair { get; }
    public OptParas(string fn, string doc, CulPair cp) : base(fn.exToList(), Data.Base.FmtEnum.optPara)
    {
      this.CulPair = cp;
      this.Document = doc;
      Rows = new List<OptParaRow>();
    }
    public string Document { get; }
  }
  public class DataOptFacTalkLoaderSaver : JSONLoaderSaverMultiGal<OptDataFacTalk>
  {
    public override OptDataFacTalk FromJSON(JObj j, string json)
    {
      (string typ, double ver) = getCheckedTypVer(j, "Optima Factory Talk", 1.0);
      var cp = j.ToJSONCulPair();
      (DBPropertiesEx dbvtr, DBPropertiesEx dbpro, DBPropertiesEx dbprokurz, DBAccess dbacc) = ExDBProperties.fromJSONDBPVtrProKurzAccess(j, cp);
      (string, bool, bool, string, string) basex = fromJSONBase(j, json, dbvtr.props.KundenNummer, dbvtr.props.ProjektNummer);
      string fld = basex.Item1;
      bool showMB = basex.Item2;
      bool allowDBDrops = basex.Item3;
      string sl = basex.Item4;
      string time = basex.Item5;
      // A missing "parCopySrcToTgt" means true.
      bool copyToTarget = j.getBoolOrTrue("parCopySrcToTgt");
      // Each entry of "Projektierungen" becomes one project, and all share the main folder fld.
      var panels = j.getArr((JObj p) => OptDataGalFacTalk.FromJSON(p, fld), "Projektierungen");
      return new OptDataFacTalk(typ, ver, fld,showMB, allowDBDrops, dbvtr, dbpro, dbprokurz, cp, dbacc, sl, time, panels, copyToTarget);
    }
    public override JObj toJSON(OptDataFacTalk d) => throw new NotImplementedException();
  }
}
