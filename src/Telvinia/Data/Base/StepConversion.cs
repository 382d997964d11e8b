/*
 * Defines conversion steps whose go method passes the subclass-supplied files, converter and copy
 * or compare choices to inherited helpers. StepConversionDirect also exposes Vice and Vers, whose
 * overloads without a sink pass PrgSinkDummy.I. TestConversionShell runs vvShell with its files
 * and format and does not use the sink it receives. ServerMaster only pairs two strings.
 */
using Telvinia.Component;
using Telvinia.Resources;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
    public abstract class StepConversionDirect : StepConversion
    {
        public abstract ProjektFilesVV vvFiles { get; }
        public abstract CvCsToComIF Conv { get; }
        public abstract TestCopyEnum CopyOp { get; }
        /// <summary>
        /// Subclasses may override this value; otherwise None is passed to vvDirect.
        /// </summary>
        public virtual TestCompEnum CompOp => TestCompEnum.None;

        public override void go(PrgSinkIF ps)
            => vvDirect(Conv, vvFiles, ps, CopyOp, CompOp);
        public void Vice() => Vice(PrgSinkDummy.I);
        public void Vice(PrgSinkIF ps) => vice(Conv, vvFiles, ps);
        public void Vers() => Vers(PrgSinkDummy.I);
        public void Vers(PrgSinkIF ps) => vers(Conv, vvFiles, ps);
    }
    public abstract class TestConversionShell : StepConversion
    {
        public abstract ProjektFilesVV vvFiles { get; }
        public abstract FmtEnum Fmt { get; }

        public override void go(PrgSinkIF ps) => vvShell(vvFiles, Fmt);
    }
    public class ServerMaster
    {
        public string Server { get; set; }
        public string Master { get; set; }

    }
}
