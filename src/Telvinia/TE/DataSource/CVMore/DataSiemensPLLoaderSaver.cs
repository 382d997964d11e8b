/*
 * Loads these project settings from JSON: the type string with version 1.0, the culture pair, the
 * base values (name, database drop flag, tm, klk), the database properties and access under
 * "Datenbank", the folder list "Ordner" and the file extension "Dateiendung". toJSON writes the
 * folder, both cultures and the extension's enum name, which FromJSON reads back with
 * toEnumFileExt.
 */
using System.Linq;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource.IntouchXml;

namespace Telvinia.TE.DataSource.CVMore
{
	public class DataSiemensPLLoaderSaver : JSONLoaderSaverAbsAng<DataSiemensPL>
	{
		public override DataSiemensPL FromJSON(JObj j, string json)
		{
			var cp = ExCulPair.ToJSONCulPair(j);
			var typVer = getCheckedTypVer(j, "Siemens PM", 1.0);
			string typ = typVer.Item1;
			double ver = typVer.Item2;
			var tupleBase = fromJSONBase(j, json);
			string name = tupleBase.Item1;
			bool allowDBDrops = tupleBase.Item3;
			string tm = tupleBase.Item4;
			string klk = tupleBase.Item5;
			var dbPropsAccess = ExDBProperties.fromJSONDBPropsAccess(j, cp, "Datenbank");
			DBPropertiesEx dbp = dbPropsAccess.Item1;
			DBAccess dbac = dbPropsAccess.Item2;
			var fldRt = j.getArrStr("Ordner").ToList();
			var ext = j.getJStr("Dateiendung").toEnumFileExt();
			return new DataSiemensPL(typ, ver, dbac, cp, dbp, name, fldRt, ext, tm, klk, allowDBDrops);
		}

		public override JObj toJSON(DataSiemensPL d)
		{
			var j = new JObj();

			j.Add("Projektordner", d.Fld);

			j.Add("QuellCulture", d.Culs.Src);
			j.Add("ZielCulture", d.Culs.Tgt);
			j.Add("Dateiendung", d.Ext.ToString());

			return j;
		}
	}
}
