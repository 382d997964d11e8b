/*
 * Exports a terminology through a command run by CACmd, with a log file named after the target
 * file. The two shorter overloads only build the log path, in a given folder or beside the target,
 * and pass it to the four-argument ExportLocal.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using System.IO;

namespace Telvinia.TE.Ops
{
    public static class ActionsCA
    {
        public static void ExportLocalPth(TEMasterDBIF tem, string pth, string fntgt, string termi)
        {
            string fnlog = Path.GetFileNameWithoutExtension(fntgt);
            string fn = Path.Combine(pth, fnlog + FileExtEnum.log.toDotEnding());
            ExportLocal(tem, fntgt, fn, termi);
        }
        public static void ExportLocal(TEMasterDBIF tem, string fntgt, string termi)
        {
            string pth = Path.GetDirectoryName(fntgt);
            string fnlog = Path.GetFileNameWithoutExtension(fntgt);
            string fn = Path.Combine(pth, fnlog+ FileExtEnum.log.toDotEnding());
            ExportLocal(tem, fntgt, fn, termi);
        }
        /// <summary>
        /// The terminology's source culture is looked up first and passed with the log and target
        /// paths and DBAccess.hcrAtLocal into the command arguments.
        /// </summary>
        public static void ExportLocal(TEMasterDBIF tem, string fntgt, string fnlog, string termi)
        {
            Cul src = AdaDBTerm.I.GetSrcCul(tem, termi);
            string[] args = ShellParasFac.CreateTrmXLXExport(
                new TrmExpData(fnlog, fntgt, DBAccess.hcrAtLocal, termi, "TELVINIA", src)
                );
            CACmd.Run(args);
        }
    }
}
