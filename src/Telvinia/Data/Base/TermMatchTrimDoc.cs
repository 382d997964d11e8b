namespace Telvinia.Data.Base
{
    public enum TermMatchTrimDoc
    {
        NONE,
        yes,    //Remove WordEntries from DocFrag if the phrase of src_term has been found.
        no,     //Only phrase of src_term must be match, WordEntries of DocFrag can be remained.
        both,
    }
}
