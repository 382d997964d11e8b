namespace Telvinia.Str
{
    /// <summary>character tables</summary>
    public static class C
    {
        /// <summary>the full-width digits 0 to 9 of CJK texts</summary>
        public static readonly char[] chineseDigits = { '０', '１', '２', '３', '４', '５', '６', '７', '８', '９' };
    }
}
