/*
 * Extension methods on IDataReader: one reads a row's text column and converts it for a content
 * type through StringOpsXML.TagNatToTelviniaTT, and one reads that content type from the
 * "contenttype" column.
 */
using System.Data;



namespace Telvinia.Data.Base
{
    static public class ExtDataReader
    {
        static public string getTxtTT(this IDataReader dr, TEContentType ct)
        {
            // Uses the column named "txt"; a DBNull or any other non-string value reaches the
            // converter as null because of the "as string" cast.
            return dr.getTxtTT("txt", ct);
        }

        static public string getTxtTT(this IDataReader dr, string field, TEContentType ct)
        {
            return StringOpsXML.TagNatToTelviniaTT(ct, dr[field] as string);
        }

        static public TEContentType getCT(this IDataReader dr)
        {
            return ExTEContentType.toContentType(dr["contenttype"]);
        }
    }
}
