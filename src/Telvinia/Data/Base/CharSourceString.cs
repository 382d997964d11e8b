/*
 * Serves characters one by one from several in-memory strings keyed by name. Each key keeps its
 * own read position and last valid index, and after every read the key's Peek entry is set to the
 * next character, or to '\0' once that string is used up.
 */
namespace Telvinia.Data.Base {
    using System.Collections.Generic;
    using Telvinia.Component;

    public class CharSourceString : CharSourceAbs {
        private readonly Dictionary<string, int> index;
        private readonly Dictionary<string, int> max;
        private readonly Dictionary<string, string> keyToCont;

        public override bool EOF(string sub) {
            return this.index[sub] > this.max[sub];
        }

        protected override char popchar(string sub) {
            var ret = this.EOF(sub) ? '\0' : this.keyToCont[sub][this.index[sub]++];
            this.Peek[sub] = this.EOF(sub) ? '\0' : this.keyToCont[sub][this.index[sub]];
            return ret;
        }

        public CharSourceString(Dictionary<string, string> keyToCont)
                                        : base(keyToCont.Keys, FmtEnum.strng) {
            this.keyToCont = keyToCont;
            this.index = keyToCont.ExCvValNrm(p => 0);
            // An empty string gets -1 here, so EOF holds at once because index 0 > -1.
            this.max = keyToCont.ExCvValNrm(p => p.Length - 1);
        }
    }
}
