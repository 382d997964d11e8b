namespace Telvinia.Data.Base
{
    public enum XmlWsEnum
    {
        None,
        Restore,        //restore whitespaces from import
        Generate        //genarate new whitespaces
    }
}
