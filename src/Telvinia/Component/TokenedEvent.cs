/*
 * Provides reference-counted bracketing: getToken raises a counter, and disposing the returned
 * token lowers it. The first token runs a grab action, and disposing the last one runs a release
 * action. TokenedEvent uses a release-only counter, so its action fires when the outstanding
 * tokens drop back to zero.
 */
using System;


namespace Telvinia.Component
{
    /// <summary>
    /// via dispose erzeugtes abgang
    /// </summary>
    public class TokenAbs : IDisposable
    {
        readonly Action a;

        public TokenAbs(Action a)
        {
            this.a = a;
        }

        public void Dispose()
        {
            // Nothing stops repeated calls, so disposing the same token twice runs the action
            // twice and lowers the count twice.
            this.a();
        }
    }

    abstract public class TokenCounterAbs
    {
        /// <summary>
        /// The number of outstanding tokens: grb runs when it goes from 0 to 1, and rel runs when
        /// it goes from 1 to 0.
        /// </summary>
        int c;

        abstract protected void rel();
        abstract protected void grb();

        public TokenAbs getToken()
        {
            // grb runs before the increment, so if it throws, the count is unchanged and no token
            // is returned.
            if (c == 0)
                this.grb();
            c++;
            return new TokenAbs(dec);
        }

        public bool enblocked { get { return this.c > 0; } }
        public bool unblocked { get { return !this.enblocked; } }

        void dec()
        {
            c--;
            // The check comes after the decrement, so when this throws the count has already gone
            // below zero.
            if (c == 0)
                this.rel();
            else if (c < 0)
                throw new System.Exception("Token cannot be released, Count < 0");
        }
    }

    /// <summary>
    /// mit gb/rel-methode fuer geklammerte resourcen
    /// </summary>
    public class TokenCounter : TokenCounterAbs
    {
        readonly Action grabAction;
        readonly Action releaseAction;

        /// <summary>
        /// A release-only form: nothing runs when the first token is taken.
        /// </summary>
        public TokenCounter(Action rel) : this(null, rel) { }

        public TokenCounter(Action grb, Action rel)
        {
            this.grabAction = grb;
            this.releaseAction = rel;
        }

        protected override void rel()
        {
            if (releaseAction != null) releaseAction();
        }

        protected override void grb()
        {
            if (this.grabAction != null) grabAction();
        }
    }

    /// <summary>
    /// encapsulated ein trigger-event z.B mit delayloop
    /// </summary>
    public class TokenedEvent
    {
        internal TokenCounter tc { get; private set; }

        public void Raise()
        {
            // Takes a token and returns it at once. With no other tokens held this runs the action
            // immediately; otherwise the count only goes back to where it was, and the action
            // waits for the last holder.
            using (var l = this.getToken()) { }
        }

        public TokenAbs getToken() { return this.tc.getToken(); }
        public TokenedEvent(Action a) { this.tc = new TokenCounter(a); }
    }
}
