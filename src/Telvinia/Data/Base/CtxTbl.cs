/*
 * Defines a table and row pair for context entries. CtxTbl fixes five column names, and each
 * CtxRow holds the matching five values, which are filled either by the full constructor or by
 * load from a ContentStream and its data.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base {
    public class CtxTbl : DataTbl<CtxTbl, CtxRow> {
        public CtxTbl() : this(new List<CtxRow>()) { }
        public CtxTbl(IEnumerable<CtxRow> rs) : base(new[] { "id", "datatype", "title", "description", "content" }, rs) { }
    }

    public class CtxRow : DataRowItemArray<CtxRow, CtxTbl> {
        public CtxRow() { }
        public CtxRow(int id, string typ, string title, string dsc, bool hasContent) {
            ID = id;
            Typ = typ;
            Title = title;
            Dsc = dsc;
            this.hasContent = hasContent;
            updOS();
        }
        public int ID { get; private set; }
        public string Typ { get; private set; }
        public string Title { get; private set; }
        public string Dsc { get; private set; }
        public bool hasContent { get; private set; }

        /// <summary>
        /// The order must match the column names passed to the base in CtxTbl: id, datatype, title,
        /// description, content.
        /// </summary>
        protected override List<object> getOS() { return new List<object>() { ID, Typ, Title, Dsc, hasContent }; }

        public void load(ContentStream content, byte[] data) {
            ID = content.Id;
            Typ = content.DataType;
            Title = content.Title;
            Dsc = content.Description;
            // Only the length counts: an empty array gives false, and a null array throws.
            hasContent = data.Length != 0;
            updOS();
        }
    }
}
