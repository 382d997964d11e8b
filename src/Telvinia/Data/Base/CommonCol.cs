/*
 * Describes one column of a common document by a type and a header cell, and by a culture when the
 * type is ColEnum.Cul. FromCP builds one culture column per culture. The header cell of each such
 * column holds the culture's IETF language tag and has no properties.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class CommonCol
    {
        public override string ToString()
        {
            // A null Cul is shown as Cul.InvariantCulture in the second part.
            return string.Format($"Typ: {this.Cul}, Cul: {this.Cul ?? Cul.InvariantCulture}");
        }

        public bool hasCul
        {
            get { return this.Cul != null; }
        }

        public Cul Cul { get; protected set; }
        public ColEnum typ { get; protected set; }

        public CommonCll cll { get; protected set; }

        public static List<CommonCol> FromCP(System.Collections.Generic.IEnumerable<Cul> culs)
        {
            return culs.Select(p => new CommonCol(p)).ToList();
        }

        public static List<CommonCol> FromCP(CulPair cp)
        {
            return CommonCol.FromCP(cp.asList);
        }

        public CommonCol(Cul c) : this(new CommonCll(null, c.IetfLanguageTag), c)
        {
        }

        /// <summary>
        /// Leaves Cul null, so hasCul is false for columns made this way.
        /// </summary>
        public CommonCol(CommonCll cll, ColEnum typ)
        {
            this.cll = cll;
            this.typ = typ;
        }

        public CommonCol(CommonCll cll, Cul c) : this(cll, ColEnum.Cul)
        {
            this.Cul = c;
        }
    }
}
