using Telvinia.Data.Base;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A drop-down list of cultures.
    /// </summary>
    public class ucBRABEVIOInputCul : ucBRABEVIOInput<Cul>
    {
        public ucBRABEVIOInputCul() : base(nameof(ucBRABEVIOInputCul), BelnerenCul.STRICT) { }
    }
}
