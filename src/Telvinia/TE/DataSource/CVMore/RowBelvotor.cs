/*
 * Holds one script row: object identity fields, the script text, the source and target texts, and
 * an optional image name.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.CVMore {
    public class RowBelvotor
    {
        /// <summary>
        /// A new list is built on every access, always with source first and target second;
        /// converters rely on this as cells 0 and 1.
        /// </summary>
        public List<string> CultureCells => new List<string>(){ Source, Target };
        public string Image { get; protected set; }
        public string Source { get; protected set; }
        public string Target { get; protected set; }
        public string script { get; protected set; }
        public string oName { get; protected set; }
        public string oType { get; protected set; }
        public string pName { get; protected set; }
        public string ObjectId { get; protected set; }
        /// <summary>
        /// Parsed on every access, so it throws when ObjectId is not an integer.
        /// </summary>
        public int ObjectIdNumber { get { return int.Parse(ObjectId); } }

        public RowBelvotor(string oID, string oName, string oType, string pName,  string src, string tgt, string img, string doc, string code) {
            this.Image = img;
            this.Source = src;
            this.Target = tgt;
            this.oName = oName;
            this.oType = oType;
            this.pName = pName;
            this.script = code;
            this.ObjectId = oID;

        }
        }
}
