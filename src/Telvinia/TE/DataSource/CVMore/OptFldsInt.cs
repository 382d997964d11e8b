/*
 * Describes the InTouch folder layout below the main folder. The Galaxy folder is the main folder
 * itself, and InTouch HMI under it holds five numbered subfolders, for nbk files, both sheet
 * lists, exports and filtered output. Two of those folder pairs are also given as
 * source-and-target file sets for the pipeline steps.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System.Collections.Generic;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore {
    public class OptFldsInt : OptFldsAT {
        public override  List<string> All {
            get {
                // Takes the list from the base class and appends the nine InTouch folders to it.
                var r = base.All;
                r.AddRange(new List<string> { this.Main, this.GalaxyFolder, this.InTouchFolder, this.ProjectFolder, this.NbkFolder, this.TelviniaListFolder, this.CustomerListFolder, this.ExportFolder, this.FilteredFolder }); ;               
                return r;
            }
        }

        public override string GalaxyFolder => this.Main;
        public string InTouchFolder => Path.Combine(this.GalaxyFolder, "InTouch HMI");
        public string ProjectFolder => Path.Combine(this.GalaxyFolder, "Projektierung");
        public string NbkFolder => Path.Combine(this.InTouchFolder, "01 nbks");
        public string TelviniaListFolder => Path.Combine(this.InTouchFolder, "02 Steichliste TELVINIA");
        public string CustomerListFolder => Path.Combine(this.InTouchFolder, "03 Steichliste Kunde");
        public string ExportFolder => Path.Combine(this.InTouchFolder, "04 Export");
        public string FilteredFolder => Path.Combine(this.InTouchFolder, "05 Gefiltert");
        /// <summary>
        /// A new file set on each read, going from 04 Export to 05 Gefiltert and taking only XML
        /// files with a $ in the name.
        /// </summary>
        public ProjektFilesFolderSrcTgtWrk FilteredProjectFiles => new ProjektFilesFolderSrcTgtWrk(this.InTouchFolder, "04 Export", "05 Gefiltert", @"*$*.xml", true);
        /// <summary>
        /// A new file set on each read, going from the nbk files in 01 nbks to the Telvinia list
        /// folder.
        /// </summary>
        public ProjektFilesFolderSrcTgtWrk NbkProjectFiles => new ProjektFilesFolderSrcTgtWrk(this.InTouchFolder, "01 nbks", "02 Steichliste TELVINIA", @"*.nbk", true);
        public OptFldsInt(string fld) : base(fld) { }
    }
}
