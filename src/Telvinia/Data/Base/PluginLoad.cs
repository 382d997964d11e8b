/*
 * Finds the converter plugins built into this assembly and registers one instance of each with the
 * "convert" job of JobDispatcher.
 */
namespace Telvinia.Data.Base {
    using System;
    using System.Linq;
    using System.Reflection;

    public class PluginLoad {
        /// <summary>
        /// Interfaces are matched by full name, so a type counts as a plugin if any interface it
        /// implements has this name.
        /// </summary>
        static readonly string tn = typeof(PluginCvIF).FullName;
        public PluginLoad(){}

        public void go() {
            // intouchxml, TC3Alarm, tmx and TIA are built into this one assembly with all parts
            this.load(typeof(PluginLoad).Assembly);
        }

        private void load(Assembly a) {
            var pfs = a
                    .GetExportedTypes()
                    .Where(p => !p.IsAbstract && p.GetInterfaces().Any(p2 => PluginLoad.tn.Equals(p2.FullName))).ToList()
                    .Select(p => p.GetConstructor(new Type[0]).Invoke(new object[0])).Cast<PluginCvIF>().ToList();
            foreach (var pf in pfs) {
                JobDispatcher.I["convert"].AddPluginIF(pf);
            }
        }
    }
}
