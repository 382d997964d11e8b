/*
 * The values start at 1, so default(TermCheckMode), which is 0, is not a named member.
 */
namespace Telvinia.Data.Base
{
    public enum TermCheckMode { NONE = 1, ROW = 2, ALL = 3 };
}
