using Telvinia.Component;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A drop-down list of strings.
    /// </summary>
    public class ucBRABEVIOInputString : ucBRABEVIOInput<string>
    {
        public ucBRABEVIOInputString() : base(nameof(ucBRABEVIOInputString), BelnerenStr.A) { }
    }
}
