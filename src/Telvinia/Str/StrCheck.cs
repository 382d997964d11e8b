namespace Telvinia.Str
{
    public interface StrCheck
    {
        //returns false if given string isn't valid.
        bool Check(string s);
    }
}
