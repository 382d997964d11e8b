namespace Telvinia.Component
{
    public static class ExtOther
    {
        /// <summary>A right that is not set counts as not given.</summary>
        public static bool IsAllowed(this bool? b) => b ?? false;
    }
}
