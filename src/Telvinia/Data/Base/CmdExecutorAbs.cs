/*
 * Base for command executors that accept plugins of type P; subclasses set av and turn Args into
 * an action.
 */
using System;

namespace Telvinia.Data.Base
{
    public abstract class CmdExecutorAbs<P> : CmdExecutorIF where P : PluginIF
    {
        public abstract void AddPlugin(P p);

        public ArgValidate av { get; protected set; } 

        public abstract string Name { get; }
        public abstract Action ArgsToAct(Args args);

        public void AddPluginIF(PluginIF p)
        {
            // A plugin that is not a P throws InvalidCastException here.
            this.AddPlugin((P) p);
        }
    }
}
