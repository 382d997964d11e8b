/*
 * Converts any object to a TaskState through ExEnum.toEnum.
 */
namespace Telvinia.Data.Base
{
    public static class ExtTaskState
    {
        public static TaskState toTaskState(this object s) { return Telvinia.Component.ExEnum.toEnum<TaskState>(s); }
    }
}
