/*
 * JObj sharing another object's property dictionary, plus a document name.
 */
namespace Telvinia.Data.Base
{
    public class JDoc : JObj
    {
        public string Name { get; private set; }

        public JDoc(string name, JObj o) : base(o)
        {
            Name = name;
        }
    }
}
