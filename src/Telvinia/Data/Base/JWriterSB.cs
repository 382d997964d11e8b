/*
 * Renders a J value as JSON into a StringBuilder during construction; Result returns the collected
 * text.
 */
using Telvinia.Component;
using System.Linq;
using System.Text;


namespace Telvinia.Data.Base
{
    public class JWriterSB : JWriterbase
    {
        private readonly StringBuilder sb;
        public string Result { get { return sb.ToString(); } }
        public JWriterSB(J j, WriterConfJSON conf) : base(j, conf)
        {
            // sb must exist before insVal runs, since insVal's output goes through the Write
            // overrides into it.
            sb = new StringBuilder();
            insVal(this.j, false);
        }

        protected override void WriteLine() { sb.AppendLine(); }
        protected override void Write(string s) { sb.Append(s); }
        protected override void Write(char c) { sb.Append(c); }


    }
}
