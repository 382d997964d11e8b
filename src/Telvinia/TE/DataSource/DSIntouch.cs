/*
 * Wraps Intouch files as data sources that differ only in the shared static plugin returned by
 * Plugin; the detector code loads the same plugin instance to test a file.
 */
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.TE.DataSource.IntouchXml;

namespace Telvinia.TE.DataSource
{
    public class DSIntouchAlm : DSAdapter
    {
        public DSIntouchAlm(string fn) : base(fn) { }

        public static PluginIntAlm PLUGIN = new();
        public override PluginCvIF Plugin => PLUGIN;
    }
    public class DSIntouchWin : DSAdapter
    {
        public DSIntouchWin(string fn) : base(fn) { }
        public static PluginIntWin PLUGIN = new();
        public override PluginCvIF Plugin => PLUGIN;
    }
}
