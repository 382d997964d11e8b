namespace Telvinia.Data.Base {
    using System;
    using System.Linq;
    using System.Reflection;

    public class PluginLoad {
        static readonly string tn = typeof(PluginCvIF).FullName;
        public PluginLoad(){}

        public void go() {
            var ass = ".\\";
            var str = ass + "intouchxml.dll";
            this.load(str);
            str = ass + "TC3Alarm.dll";
            this.load(str);
            str = ass + "tmx.dll";
            this.load(str);
            str = ass + "TIA.dll";
            this.load(str);
        }

        private void load(string s) {
            var pfs = Assembly.Load(AssemblyName.GetAssemblyName(s))
                    .GetExportedTypes()
                    .Where(p => p.GetInterfaces().Any(p2 => p2.FullName.Equals(PluginLoad.tn))).ToList()
                    .Select(p => p.GetConstructor(new Type[0]).Invoke(new object[0])).Cast<PluginCvIF>().ToList();
            foreach (var pf in pfs) {
                JobDispatcher.I["convert"].AddPluginIF(pf);
            }
        }
    }
}
