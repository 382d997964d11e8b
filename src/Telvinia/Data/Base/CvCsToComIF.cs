/*
 * Declares conversion contracts. CvIFDoc turns S into T with Vice and T back into S with Vers.
 * CvFileIF does both between files and exposes two CvCsToComIF converters. CvCsToComIF fixes S and
 * T to StreamSourceIF and CommonDoc, adding format, extension, a FileAggregatorIF and an
 * isCompatible probe.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System.IO;

namespace Telvinia.Data.Base
{
  public interface CvIFDoc<S, T>
  {
    T Vice(S d, PrgSinkIF ps, DocHook<S, T> hook = null);
    S Vers(T d, PrgSinkIF ps);
  }

  public interface CvFileIF
  {
    void Vice(FileInfo fi, FileInfo fo, PrgSinkIF ps);
    void Vers(FileInfo fi, FileInfo fo, PrgSinkIF ps);
    CvCsToComIF CvCsToComTE { get; }
    CvCsToComIF CvCsToComAP { get; }
  }

  public interface CvCsToComIF : CvIFDoc<StreamSourceIF, CommonDoc> { 

  bool UseChars { get; }

  FileAggregatorIF agg { get; }

  string Name { get; }

  FmtEnum Fmt { get; }
  FileExtEnum Ext { get; }

  CachedFile isCompatible(FileInfo fi, PrgSinkIF ps);
}//iF


  /// <summary>
  /// Splits Vice through an app document A: ViceApp reads the stream into A, ViceAppToCom turns A
  /// into CommonDoc, and VersApp writes A back to a stream.
  /// </summary>
  public interface CvCsToComIF2<R, A> : CvCsToComIF, CvIFDoc<StreamSourceIF, CommonDoc>
    where R : DocIF
    where A : DocIF
  {
    StreamSourceIF VersApp(A d, PrgSinkIF ps);
    A ViceApp(StreamSourceIF src, PrgSinkIF ps, DocHook<StreamSourceIF, A> hook = null);
    A ViceApp(StreamSourceIF src, PrgSinkIF ps);
    CommonDoc ViceAppToCom(A d, PrgSinkIF ps, DocHook<A, CommonDoc> hook = null);
  }
}//ns
