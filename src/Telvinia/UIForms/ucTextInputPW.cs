namespace Telvinia.UIForms
{
    /// <summary>
    /// A labeled text box for a password: the text is not shown.
    /// </summary>
    public class ucTextInputPW : ucTextInput
    {
        public ucTextInputPW() : base(nameof(ucTextInputPW), true)
        {
            ValCtl.UseSystemPasswordChar = true;
        }
    }
}
