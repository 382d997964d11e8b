/*
 * Conversion step for one RDL data set. Each read of Conv builds a new converter from Data.Culs.
 * Project files come from Data, and no test copy is made.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
   public class RDLRun : StepConversionDirect
   {
      public DataRDLSingle Data { get; }
      public RDLRun (DataRDLSingle d) { this.Data = d;  }

      public override CvCsToComIF Conv { get { return new CVCSToComRDL(Data.Culs, true); } }
      public override ProjektFilesVV vvFiles { get { return Data.ProjektFile; } }
      public override TestCopyEnum CopyOp { get {  return TestCopyEnum.None; } }
   }
}
