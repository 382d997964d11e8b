/*
 * Puts translated texts back into a report file. It loads a translation spreadsheet and turns it
 * into an RDL row template. It then loads the original report XML, maps file names to the target,
 * writes each template row's text into the tag at that row's path, and saves the result. The
 * parameterless Run uses a fixed folder, fixed file names and a fixed culture pair.
 */
using Telvinia.Data.Base;
using Telvinia.Component;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore
{
   public class IERDL
   {
      /// <summary>
      /// The text is replaced only when the tag's existing first text and the new text are both
      /// non-blank. Whitespace-only source texts and empty translations therefore leave the tag as
      /// it was.
      /// </summary>
      private void treatRDL(XROOTAgg xa, DocHookRDLReplaceTargetRDL rep) {
         XROOT x = xa.First;
         foreach (var r in rep.Template.Rows) {
            XPSegss p = r.Path;
            var t = x.Find(p, 0);
            XTxt txt = t.TxtFirst;
            if (txt?.Txt?.exIsNotNullOrWS() == true && r.Txt.exIsNotNullOrWS()) {
               t.ReplaceFirstText(r.Txt);
            }
         }
      }

      public void Run()
      {
         string path = @"D:\test\RDL 2134";
         Run(Path.Combine(path, "Batchreport_batch.rdl"), Path.Combine(path, "Batchreport_batch WORK.xlsx"), Path.Combine(path, "fertig.rdl"),
            new CulPair(1033, 1036),
            PrgSinkDummy.I);
      }

      /// <summary>
      /// Texts are replaced after ConvFile has mapped the file names and before saving, so the
      /// saved file holds both changes.
      /// </summary>
      public void Run(string fnori, string fnTrans, string fnSave, CulPair cp, PrgSinkIF ps)
      {
         CommonDoc docAngloXls = ExtCvCs.Load(CvCsToComXlxTE.FilterNO, fnTrans, ps);

         DocHookRDLReplaceTargetRDL cb = new DocHookRDLReplaceTargetRDL(new CVRDLToCom(cp, false).Vers(docAngloXls, ps));

         CvIFDoc<StreamSourceIF, XROOTAgg> cv = new CvCsToXml(XmlWsEnum.Restore, XMLConf.Std, new System.Collections.Generic.List<string>());
         XROOTAgg rdl = cv.exLoadFromFile(fnori, ps);
         ExCommonDoc.ConvFile(rdl, new FileMapperSingle(Path.GetFileName(fnori), Path.GetFileName(fnSave)), new FileMapperSingle(fnori, fnSave));
         treatRDL(rdl, cb);
         cv.exSaveToFile(rdl, fnSave, ps);
      }

   }
}
