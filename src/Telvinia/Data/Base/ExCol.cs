namespace Telvinia.Data.Base
{
    /// <summary>Column names of the translation table, such as "txt|de-DE": kind and culture.</summary>
    public static class ExCol
    {
        public static ColSplit getColSplit(this string colName) => new ColSplit(colName);

        public static Cul getColCul(string colName) => CulFac.FromIETF(colName.getColSplit().Cul);
    }
}
