namespace Telvinia.Data.Base
{
    /// <summary>
    /// ein JSON-Wert: JObj, JArr, JStr, JNum oder JBool; null steht fuer JSON null
    /// </summary>
    public abstract class J
    {
    }
}
