namespace Telvinia.Data.Base
{
    /// <summary>
    /// Declares the three possible results of checking a user's credentials.
    /// </summary>
    public enum ValidateUserResult
    {
        OK,
        WrongUsername,
        WrongPassword,
    }
}
