/*
 * Writes a J value as JSON into the sub stream of a CharSinkIF; the constructor writes at once
 * through insVal, whose output arrives through the overridden Write and WriteLine.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class JWriter : JWriterbase
    {

        private string sub;
        private readonly CharSinkIF cs;

        public JWriter(CharSinkIF cs, string sub, J j, WriterConfJSON conf) : base(j, conf)
        { 
            this.sub = sub;
            this.cs = cs;
            insVal(this.j, false);
        }


        protected override void WriteLine() { cs.WriteLine(null, sub); }

        protected override void Write(string s) { cs.Write(s, sub); }

        protected override void Write(char c) { cs.Write(c, sub); }
    }
}
