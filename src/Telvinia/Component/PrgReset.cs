namespace Telvinia.Component
{
    /// <summary>Payload of PrgUISingleIF.ResetPrg.</summary>
    public class PrgReset
    {
    }
}
