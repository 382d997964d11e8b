/*
 * Lays out a fixed folder structure beneath one main folder as path properties. The request,
 * production, import and export areas each split into HMI and BBS subfolders, alongside numbered
 * raw, filtered and split stages, a project-info folder and a strike list. The base-class
 * overrides point the data stages at the HMI side of the raw, filtered and split folders. They
 * point the strike-list entries at its TELVINIA and KDE subfolders. Every property joins fixed
 * names onto Main at read time, so Main is the only input that changes the paths.
 */
using System;
using System.Collections.Generic;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class JCATIAFldHcr : JCATIAFld
    {
        public const string Placeholder = null;
        public JCATIAFldHcr(string m) : base(m) { }
        public string RequestFolder => System.IO.Path.Combine(this.Main, "Anfrage");
        public string ProductionFolder => System.IO.Path.Combine(this.Main, "Produktion");
        public string ImportFolder => System.IO.Path.Combine(this.Main, "Imp");
        public string Exp => System.IO.Path.Combine(this.Main, "Exp");
        public string ProjectInfoFolder => System.IO.Path.Combine(this.Main, "Projektinfo");
        public string StrikeListFolder => System.IO.Path.Combine(this.Main, "Streichliste");
        public string Raw => System.IO.Path.Combine(this.Main, "04 Raw");
        public string FilteredFolder => System.IO.Path.Combine(this.Main, "05 Filtered");
        public string Split => System.IO.Path.Combine(this.Main, "06 Split");
        public string RequestHmiFolder => System.IO.Path.Combine(this.RequestFolder, "HMI");
        public string RequestBbsFolder => System.IO.Path.Combine(this.RequestFolder, "BBS");
        public string ProductionHmiFolder => System.IO.Path.Combine(this.ProductionFolder, "HMI");
        public string PROBBS => System.IO.Path.Combine(this.ProductionFolder, "BBS");

        public string ImportHmiFolder => System.IO.Path.Combine(this.ImportFolder, "HMI");
        public string ImportBbsFolder => System.IO.Path.Combine(this.ImportFolder, "BBS");
        public string ExpHMI => System.IO.Path.Combine(this.Exp, "HMI");
        public string ExpBBS => System.IO.Path.Combine(this.Exp, "BBS");

        /// <summary>
        /// For Main "C:\P" this gives "C:\P\04 Raw\HMI"; the filtered and split stages follow the
        /// same pattern with "05 Filtered" and "06 Split".
        /// </summary>
        public override string DataRaw => System.IO.Path.Combine(this.Raw, "HMI");
        public override string DataFiltered => System.IO.Path.Combine(this.FilteredFolder, "HMI");
        public override string DataSplit => System.IO.Path.Combine(this.Split, "HMI");

        public override string Info => ProjectInfoFolder;
        public override string SLDCC => System.IO.Path.Combine(this.StrikeListFolder, "TELVINIA");
        public override string SLKDE => System.IO.Path.Combine(this.StrikeListFolder, "KDE");

        /// <summary>
        /// Lists only Main, the request and production folders and the two production subfolders.
        /// The import, export, stage, info and strike-list paths and the request subfolders are not
        /// included.
        /// </summary>
        public override List<string> All => new List<string>() { Main, RequestFolder, ProductionFolder , ProductionHmiFolder, PROBBS };
    }
}
