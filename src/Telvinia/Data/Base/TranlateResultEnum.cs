namespace Telvinia.Data.Base
{
    public enum TranlateResultEnum
    {
        __NIL__ = 0,    //inavlid, but reserved for not loaded
        __OK__ = 1,
        __noText__ = 2,	//The request did not contain any text to translate.
        __cultureUnavailable__ = 3,	//The requested translation is currently unavailable.
        __langListMissing__ = 4,	//List of Culture is missing.
        __unknownError__ = 5,	//Unknown error with the server, not documented.
        __notranslation__2 = 6,	//No translation found.
        __translationImpossible__ = 7,	//The request was valid but translation is not possible for the given language pair or category or type or viamode.
        __forbidden__ = 8,	//The request was refused for one of these reasons:* Your subscription service has expired. * Calling the web service API using a trial subscription key is no longer valid and will result in a Forbidden exception. Trial subscriptions last for 30 days and then automatically expire. [!!] This exeption can also raised by a broken API key, or its length is invalid.
        __APIkeyinvalid__ = 9,	//The API key used forTransaltion was deployed with another options!
        __limitexceeded__ = 10,	//The request was refused because you exceeded the limit of calls per tie period.
        __NoAPIkey__ = 11,	//Cannot use Translator Text API without an API Key for Reference table.
        __Toomanyrequests__ = 12,	//The server is busy. Try again.
        __Toolarge__ = 13,	//The request body is larger than 10,000 chars.
        __invalid__ = 14,	//The request was invalid or could not be completed.
    }
}
