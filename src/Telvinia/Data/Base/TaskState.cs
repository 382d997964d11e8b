/*
 * Finished is explicitly 0 and ProblemSolved is 3, which matches the implicit 1 and 2 of the
 * members between them.
 */
namespace Telvinia.Data.Base
{
    public enum TaskState
    {
        Finished = 0,
        NotFinished,
        Problem,
        ProblemSolved = 3
    }
}
