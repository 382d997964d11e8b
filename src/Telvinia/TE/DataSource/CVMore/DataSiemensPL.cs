/*
 * Lists files in numbered subfolders 01 to 04 of each project folder under Fld. Each FilesNNx
 * property returns one list per folder, and the matching FilesNN flattens them with exAppendNew.
 * Subfolders 02 and 03 are searched for xlsx, while 01 and 04 use Ext. Being expression-bodied,
 * every property calls getFiles again on each access.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using ExIO = Telvinia.Data.Base.ExIO2;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource.CVMore
{
	public class DataSiemensPL : DataAngSimple
	{
		public DataSiemensPL(string typ, double ver, DBAccess dba, CulPair cp, DBPropertiesEx db, string root, List<string> flds, FileExtEnum ext, string tm, string klk, bool allowDBDrops)
			: base(typ, ver, dba, cp, db, root, flds, ext, tm, klk, allowDBDrops)
		{	}

		/// <summary>
		/// Pairs subfolder 01 as source with 02 as target for each FoldersRaw entry.
		/// </summary>
		public List<ProjektFilesFolderSrcTgt> FldPairs => FoldersRaw.Select(p=>new ProjektFilesFolderSrcTgt(Path.Combine(Fld,p,"01"),Path.Combine(Fld,p,"02"),Ext,true)).ToList();

		public List<string> Folders => FoldersRaw.Select(p => Path.Combine(Fld, p)).ToList();

		/// <summary>
		/// Seeds an empty list and appends each folder's list in folder order.
		/// </summary>
		public List<string> Files01 => Files01x.Aggregate(new List<string>(), (p,q)=>p.exAppendNew(q));
		public List<List<string>> Files01x => Folders.Select(p => ExIO.I.getFiles($@"{p}\01", Ext, true).ToList()).ToList();

		public override List<string> Files02 => Files02x.Aggregate(new List<string>(), (p, q) => p.exAppendNew(q));
		public List<List<string>> Files02x => Folders.Select(p => ExIO.I.getFiles($@"{p}\02", FileExtEnum.xlsx, true).ToList()).ToList();

		public List<string> Files03 => Files03x.Aggregate(new List<string>(), (p,q)=>p.exAppendNew(q));
		public List<List<string>> Files03x => Folders.Select(p => ExIO.I.getFiles($@"{p}\03", FileExtEnum.xlsx, true).ToList()).ToList();

		public List<string> Files04 => Files04x.Aggregate(new List<string>(), (p,q)=>p.exAppendNew(q));
		public List<List<string>> Files04x => Folders.Select(p => ExIO.I.getFiles($@"{p}\04", Ext, true).ToList()).ToList();

		/// <summary>
		/// Unlike Files02, keeps each folder path beside its own xlsx files from 02.
		/// </summary>
		public List<(string folder, List<string> files)> getRestoreData()=>Folders.Select(p => (p, ExIO.I.getFiles($@"{p}\02", FileExtEnum.xlsx, true).ToList())).ToList();
	}
}
