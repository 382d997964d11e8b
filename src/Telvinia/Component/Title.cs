/*
 * Two string wrapper types, each passing a fixed false to myStr.
 */
namespace Telvinia.Component {
    public class UITitle : myStr {
        public UITitle(string s) : base(s, false) { }
    }

    public class pthseg : myStr {
        public pthseg(string s) : base(s, false) { }
    }
}
