/*
 * Declares an empty public class with no members.
 */
namespace Telvinia.DbFactory
{
    public class Adabase
    {
    }
}
