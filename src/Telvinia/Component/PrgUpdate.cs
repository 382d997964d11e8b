namespace Telvinia.Component
{
    /// <summary>Payload of PrgUISingleIF.UpdPrg.</summary>
    public class PrgUpdate
    {
    }
}
