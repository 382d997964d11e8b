/*
 * Describes a project folder tree as path strings rooted at a main folder, and creates it on disk.
 * OptFldsFacTalk puts a project subfolder under Main and up to four optional subfolders beneath
 * that one; an optional folder is left out when its constructor argument is null. Its All property
 * collects Main, the project folder and the path sets of whichever optional folders are present.
 * FldsBase turns whatever list All returns into directories and reports the failures as errors.
 * Paths are rebuilt on every property read, so nothing is cached between calls.
 */
using System.Collections.Generic;
using System.Linq;


using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class OptFldsFacTalk : OptFldsAT
    {
        /// <summary>
        /// sub must not be null, because GalaxyFolder passes it to Path.Combine, which throws on
        /// null; par, vis, alm and rep may be null to mark that folder as absent.
        /// </summary>
        public OptFldsFacTalk(string fld, string sub, string vis, string alm, string par, string rep) : base(fld)
        {
            this.prjSub = sub;
            this.parSub = par;
            this.visSub = vis;
            this.almSub = alm;
            this.RepSub = rep;
        }
        public override string GalaxyFolder => System.IO.Path.Combine(this.Main, this.prjSub);
        public string prjSub { get; }
        public string parSub { get; }
        public string visSub { get; }
        public string almSub { get; }
        public string RepSub { get; }
        public bool hasVis => visSub != null;
        public bool hasAlm => almSub != null;
        public bool hasPar => parSub != null;
        public bool hasRep => RepSub != null;

        /// <summary>
        /// Each optional folder is null when its subfolder name is null. For example, Main "P", sub
        /// "G" and par "Par" give "P\G\Par" with Windows separators.
        /// </summary>
        public string ParFolder => hasPar ? System.IO.Path.Combine(this.GalaxyFolder, this.parSub) : null;
        public string VisFolder => hasVis ? System.IO.Path.Combine(this.GalaxyFolder, this.visSub) : null;
        public string AlmFolder => hasAlm ? System.IO.Path.Combine(this.GalaxyFolder, this.almSub) : null;
        public string RepFolder => hasRep ? System.IO.Path.Combine(this.GalaxyFolder, this.RepSub) : null;
        /// <summary>
        /// A null folder gives a null path set, which All then skips; a present folder gives the
        /// set that Part4 builds from its path.
        /// </summary>
        public ProjektFilesVVPaths ParFolders => ParFolder == null ? null : ProjektFilesVVPaths.Part4(ParFolder);
        public ProjektFilesVVPaths AlmFolders => AlmFolder == null ? null : ProjektFilesVVPaths.Part4(AlmFolder);
        public ProjektFilesVVPaths VisFolders => VisFolder == null ? null : ProjektFilesVVPaths.Part4(VisFolder);
        public ProjektFilesVVPaths RepFolders => RepFolder == null ? null : ProjektFilesVVPaths.Part4(RepFolder);
        public override List<string> All
        {
            get
            {
                // Main and the project folder always come first. The present sets follow in Par,
                // Vis, Rep, Alm order, not in declaration order.
                var ret = new List<string>() { this.Main, this.GalaxyFolder };
                if (ParFolders != null) ret.AddRange(ParFolders.All);
                if (VisFolders != null) ret.AddRange(VisFolders.All);
                if (RepFolders != null) ret.AddRange(RepFolders.All);
                if (AlmFolders != null) ret.AddRange(AlmFolders.All);
                return ret;
            }
        }
    }
    public abstract class FldsBase
    {
        protected FldsBase(string main)
        {
            Main = main;
        }
        public string Main { get; }
        public ActionErrors CreateFolders()
        {
            // exCreDirs works on the paths from the derived class's All. Each entry it returns
            // becomes one ExcFileCre inside an error-level result; with no entries the shared
            // EMPTY result is returned.
            var errx = All.exCreDirs();
            if (errx.Count >= 1) return new ActionErrors(ErrLvl.err, errx.Select(p => new ExcFileCre(p)));
            return ActionErrors.EMPTY;
        }
        public abstract List<string> All { get; }

    }
}
