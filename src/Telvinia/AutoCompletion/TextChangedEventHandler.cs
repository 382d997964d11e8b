/*
 * Delegate for text-change events carrying TextChangedEventArgs, as raised by
 * WrapperBase.onTextChanged.
 */
namespace Telvinia.AutoCompletion
{
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs ea);
}
