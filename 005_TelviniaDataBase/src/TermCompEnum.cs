namespace Telvinia.Data.Base
{
    public enum TermCompEnum
    {
        TextAscending,
        TextDescending,
    }
}
