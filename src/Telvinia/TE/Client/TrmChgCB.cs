namespace Telvinia.TE.Client
{
    /// <summary>
    /// A window that redraws its terminology view when the terms changed (force: also when nothing seems changed).
    /// </summary>
    public interface TrmChgCB
    {
        void hcInv2(bool force);
    }
}
