/*
 * Builds the fixed file paths of a JCATIA project from a folder layout. JCATIAFiles combines each
 * file name with the matching folder that a JCATIAFld subclass reports.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore
{
    public class JCATIAFilesGal
    {
        public string FldGal { get; }
        public JCATIAFld Parent { get; }
    #region uneditable
        public JCATIAFilesGal()
        { }
    #endregion
    }


    public class JCATIAFiles
    {
        /// <summary>
        /// SLDCC and SLKDE share the file name SL.xlsx and are told apart only by their folders.
        /// </summary>
        const string
           Alm = "Alm.xlsx",
           Otr = "Otr.xlsx",
           Img = "Img.xlsx",
           SLDCC = "SL.xlsx",
           SLKDE = "SL.xlsx",
           TIAProjectTexts = "TIAProjectTexts.xlsx",
           FiltererdBase = "FiltererdBase.xlsx",
           ProjInfo_Details = "ProjInfo_Details.xml",
           Proj_Info = "Proj_Info.xml";


        public JCATIAFiles(JCATIAFld fld)
        {
            this.Fld = fld;
        }
        public JCATIAFld Fld { get; }

        public string FilePrjInf => Path.Combine(Fld.Info, Proj_Info);
        public string FilePrjDetail => Path.Combine(Fld.Info, ProjInfo_Details);

        public string FileRawHMI => Path.Combine(Fld.DataRaw, TIAProjectTexts);
        public string FileFilteredHMI => Path.Combine(Fld.DataFiltered, TIAProjectTexts);

        /// <summary>
        /// Path.Combine with an empty first part returns just the file name, so this path is
        /// relative to the working directory.
        /// </summary>
        public string FileFilBase => Path.Combine("", FiltererdBase);
        public string FileAlm => Path.Combine(Fld.DataSplit, Alm);
        public string FileOtr => Path.Combine(Fld.DataSplit, Otr);
        public string FileImg => Path.Combine(Fld.DataSplit, Img);

        public string FileSLTLDCC => Path.Combine(Fld.SLDCC, SLDCC);
        public string FileSLTLKDE => Path.Combine(Fld.SLKDE, SLKDE);

        /// <summary>
        /// DummyScr and DummyTL_ resolve to the same dummy.xml in the Info folder.
        /// </summary>
        public string DummyScr => Path.Combine(Fld.Info, "dummy.xml");
        public string DummyTL_ => Path.Combine(Fld.Info, "dummy.xml");
    }
    /// <summary>
    /// Subclasses decide where each data stage lives: raw, filtered, split, info and the two SL
    /// folders. JCATIAFiles builds every path on top of these.
    /// </summary>
    public abstract class JCATIAFld : FldsBase
    {
        public JCATIAFld(string main) : base(main)
        { }

        public abstract string DataRaw { get; }
        public abstract string DataFiltered { get; }
        public abstract string DataSplit { get; }
        public abstract string Info { get; }
        public abstract string SLDCC { get; }
        public abstract string SLKDE { get; }
    }
}
