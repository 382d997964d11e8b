namespace Telvinia.Data.Base
{
    public static class ExSession
    {
        public static void SetDummyTaskRights(this Telvinia.Data.Base.SessionIF s)
        {
            s.CurrentTask = null;
            s.TaskRights = TaskRights.getDummy();
        }

        public static Telvinia.Data.Base.DSDBIF getDSDB(this Telvinia.Data.Base.SessionIF s)
        {
            return s.DS as DSDBIF;
        }
    }
}
