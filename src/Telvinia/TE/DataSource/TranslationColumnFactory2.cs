/*
 * Collects column definitions for translation tables in Table. Every Add goes through one overload
 * that builds a ColDef from a name, table kind, display name, default value, XML name and internal
 * flag. Callers pick columns by calling the Add methods: AddVisCols chooses them from the flags of
 * a DSColIndices, AddCuls and AddCulsEx add columns per culture, and AddFieldsVirtForPG moves two
 * existing columns to the header table, so it has to follow the call that added them.
 */
namespace Telvinia.TE.DataSource {
	using System;
	using Telvinia.Data.Base;

	public class TranslationColumnFactory2 {


		public ColDefGrp Table { get; private set; }


		public TranslationColumnFactory2()
		{
			this.Table = new ColDefGrp();
		}


		/// <summary>
		/// Columns go into Table in this fixed order: window, object, TIA, font, position, second
		/// text type, then length reference.
		/// </summary>
		public void AddVisCols(DSColIndices cols)
		{
			if (cols.hasWinName) this.AddWinName();
			if (cols.hasWinID) this.AddWinID();

			if (cols.hasObj) this.AddObj();
			if (cols.hasPth) this.AddPth();

			if (cols.hasTIACat) this.AddTiaCat();
			if (cols.hasTIASub) this.AddTiaSub();

			if (cols.hasFnt) this.AddFont();

			if (cols.hasX) this.AddX();
			if (cols.hasY) this.AddY();

			if (cols.hasTT2) this.AddTyp2();

			// LengthRef is added only when the source has both some font column and a pixel width.
			if (cols.hasFntAny && cols.hasPixWdt) this.AddLengthRef();

		}

		public ColDef Add(string name, string disp, object def, string xml, bool intern)
		{
			// Columns added without a table kind go to ColDefTbl.intern.
			return this.Add(name, ColDefTbl.intern, disp, def, xml, intern);
		}

		public ColDef Add(string name, ColDefTbl tbl, string disp, object def, string xml, bool intern)
		{
			// The arguments are reordered here, because ColDef takes the XML name before the
			// default value.
			return this.Table.Add(new ColDef(name, tbl, disp, xml, def, intern));
		}

		public void AddFields()
		{
			foreach (FieldDef df in FieldDef.FIELDS_TRANSLATION) {
				this.AddField(df);
			}
		}

		public void AddFieldsVirtForPG() {
			// Needs columns named id and translatable already in Table; they are moved to the
			// header table, not added.
			this.Table.Find("id").setTbl(ColDefTbl.Head);
			this.Table.Find("translatable").setTbl(ColDefTbl.Head);
		}

		public void AddFieldsVirt()
		{
			foreach (FieldDef df in FieldDef.FIELDS_TRANSLATIONVIRT) {
				this.AddField(df);
			}
		}

		public void AddLLNew()
		{
			this.Add("linelabelnew", "Id", "", "", false);
		}

		public void AddLLOld()
		{
			this.Add("linelabelold", "", "", "", true);
		}

		public void AddMisc(string n, string v = null) {
			// The display name defaults to the column name, so AddMisc("Font") shows "Font"; AddLL
			// passes its label as the display name of the linelabel column.
			this.Add(n, v ?? n, "", "", false);
		}

		public void AddWinName()
		{
			this.AddMisc("WindowName", null);
		}
		public void AddWinID()
		{
			this.AddMisc("WindowsID", null);
		}

		public void AddObj()
		{
			this.AddMisc("ObjectID", null);
		}

		public void AddPth()
		{
			this.AddMisc("Path", null);
		}

		public void AddTiaCat()
		{
			this.AddMisc("Category", null);
		}

		public void AddTiaSub()
		{
			this.AddMisc("Substitution", null);
		}

		public void AddFont()
		{
			this.AddMisc("Font", null);
		}

		public void AddLengthRef()
		{
			this.AddMisc("LengthRef", null);
		}

		public void AddX()
		{
			this.AddMisc("X", null);
		}

		public void AddY()
		{
			this.AddMisc("Y", null);
		}

		public void AddTyp2()
		{
			this.AddMisc("TextType2", null);
		}

		public void AddTextType() {
			this.AddMisc("texttype", null);
		}

		public void AddTextID() {
			this.AddMisc("TextID", null);
		}

		public void AddLL(string label)
		{
			this.AddMisc("linelabel", label);
		}

		public void AddComments()
		{
			this.Add("CommentEN", "Comment-EN", "", "comment_en", false);
			this.Add("CommentDE", "Comment-DE", "", "comment_de", false);
		}

		public void AddField(FieldDef field)
		{
			this.Add(field.name, field.name, field.defaultvalue, field.name, field.isinternal);
		}

		private void addCul(CultureEntry c, bool vis = false)
		{
			// Text column of the culture, shown under the culture's display name, with an empty
			// default.
			this.Add(c.Eff.ColNameText, c.EffDispName, "", "", false);
		}

		public void AddCuls(CulEntryColl CulCol, bool vis = false)
		{
			foreach (CultureEntry c in CulCol.getAllCuls()) {
				this.addCul(c, vis);
			}
		}

		public void AddCulsEx(CulEntryColl CulCol)
		{
			foreach (CultureEntry c in CulCol.getAllCuls()) {
				this.addCul(c, false);

				// Each culture also gets edit state, change user and change date columns, with the
				// defaults "NotEdited", "unknown" and DateTime.MinValue.
				this.Add(c.getColNameES(), "", "NotEdited", "editstate", false);

				this.Add(c.getColNameChu(), "", "unknown", "changeuser", false);

				this.Add(c.getColNameChd(), "", DateTime.MinValue, "changedate", false);
			}
		}


		public void addpgCul(CultureEntry culture, ColDef cd)
		{
			// The column is named by the culture for cd's name; editstate and customflags get no
			// display name, all others show the culture's name.
			ColDef pgcd = this.Add(culture.Int.GetColName(cd.Name), cd.cdTbl, (cd.Name == "editstate" || cd.Name == "customflags") ? "" : culture.EffDispName, null, cd.XML, false);
			try {
				// Converts the default to cd's type, so "0" with an int type becomes 0; if the
				// conversion throws, DefVal stays null as it was passed to Add.
				pgcd.DefVal = Convert.ChangeType(cd.DefVal, cd.Typ);
			} catch (Exception) {
				// do nothing. ignore error
			}
		}


		public void addHeaderRow(ColDef cd)
		{
			// Copies a header column with its name, table kind, display name and XML name; the
			// default is converted below as in addpgCul.
			ColDef pgcd = this.Add(cd.Name, cd.cdTbl, cd.Display, null, cd.XML, false);
			try {
				pgcd.DefVal = Convert.ChangeType(cd.DefVal, cd.Typ);
			} catch (Exception) {
				// do nothing. ignore error
			}
		}

		public void TrnChg()
		{
			// Row state flags: rowchg defaults to false, and rownew below defaults to true.
			this.Add("rowchg", ColDefTbl.intern, "rowchg", false, "", false);
		}

		public void TrnNew()
		{
			this.Add("rownew", ColDefTbl.intern, "rownew", true, "", false);
		}

		public void CompressID()
		{
			// compressid defaults to 1, and the compressed count below defaults to 0.
			this.Add("compressid", ColDefTbl.intern, "compressid", 1, "", false);
		}

		public void CmprCnt()
		{
			this.Add("compressed", ColDefTbl.intern, "compressed", 0, "", false);
		}

		public void Ambiguous()
		{
			// Ambiguous and Uncompressed flags go to the Expand table with default false.
			this.Add("isambiguous", ColDefTbl.Expand, "isambiguous", false, "", false);
		}


		public void Uncompressed()
		{
			this.Add("uncompressed", ColDefTbl.Expand, "uncompressed", false, "", false);
		}

		public void Marks()
		{
			// Internal column with neither a default nor an XML name.
			this.Add("marks", ColDefTbl.intern, "marks", null, null, true);
		}
	}
}
