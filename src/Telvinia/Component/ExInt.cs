namespace Telvinia.Component
{
    public static class ExInt
    {
        /// <summary>All bits of subj are set in cover.</summary>
        public static bool ExCovering(this int cover, int subj) => (cover & subj) == subj;

        /// <summary>All bits of subj are set in cover.</summary>
        public static bool ExCovered(this int subj, int cover) => cover.ExCovering(subj);
    }
}
