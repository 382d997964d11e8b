using System.IO;
using Telvinia.Belneren.IOStream;
using Telvinia.Component;

namespace Telvinia.TE.DataSource {
  /// <summary>
  /// The file streams.
  /// </summary>
  public class FileStreams {
    /// <summary>
    /// The fds.
    /// </summary>
    private readonly FileDataSource fds;

    /// <summary>
    /// The deleteW.
    /// </summary>
    protected internal void deleteW() {
      if (File.Exists(WorkFN))
        File.Delete(WorkFN);
      WorkFN = null;
    }

    /// <summary>
    /// Gets the work fn.
    /// </summary>
    protected internal string WorkFN { get; private set; }

    /// <summary>
    /// Gets or sets the main fs.
    /// </summary>
    public FileReaderWriter MainFS { get; set; }

    /// <summary>
    /// Gets or sets the work fs.
    /// </summary>
    public FileReaderWriter WorkFS { get; set; }

    /// <summary>
    /// The set work fn.
    /// </summary>
    protected internal void SetWFN() { WorkFN = fds.IsReadOnly ? fds.Filename : fds.Filename + ".tmp"; }

    /// <summary>
    /// Gets the w token.
    /// </summary>
    protected internal TokenAbs WToken() {
      ReleaseWFS();
      return new TokenAbs(AcquireWFS);
    }

    /// <summary>
    /// Gets the token 2.
    /// </summary>
    protected internal TokenAbs Token2() {
      ReleaseStreams();
      return new TokenAbs(AcquireStreams);
    }

    /// <summary>
    /// Gets the token.
    /// </summary>
    protected internal TokenAbs Token() {
      ReleaseFS();
      return new TokenAbs(AcquireFS);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileStreams"/> class.
    /// </summary>
    /// <param name="fds">
    /// The fds.
    /// </param>
    public FileStreams(FileDataSource fds) { this.fds = fds; }

    /// <summary>
    /// Goes to the start of the text, behind the byte order mark: reading and writing start there.
    /// </summary>
    private static void behindBom(FileReaderWriter fs) { ExStream.getEncoding(fs); }

    /// <summary>
    /// The reset streams.
    /// </summary>
    /// <param name="deleteWorkFS">
    /// The delete work fs.
    /// </param>
    protected internal void resetStreams(bool deleteWorkFS) {
      behindBom(MainFS);
      behindBom(WorkFS);
      if (deleteWorkFS)
        WorkFS.SetLength(WorkFS.Position);
    }

    /// <summary>
    /// The acquire streams.
    /// </summary>
    protected internal void AcquireStreams() { AcquireStreams(fds.IsReadOnly); }

    protected internal void AcquireStreams(bool RO) {
      AcquireWFS(RO);
      AcquireFS(RO);
    }

    /// <summary>
    /// The acquire wfs.
    /// </summary>
    protected internal void AcquireWFS() { AcquireWFS(fds.IsReadOnly); }

    /// <summary>
    /// The acquire wfs.
    /// </summary>
    /// <param name="RO">
    /// The ro.
    /// </param>
    protected internal void AcquireWFS(bool RO) { WorkFS = new FileReaderWriter(WorkFN, RO); }

    /// <summary>
    /// The acquire fs.
    /// </summary>
    protected internal void AcquireFS() { AcquireFS(fds.IsReadOnly); }

    /// <summary>
    /// The acquire fs.
    /// </summary>
    /// <param name="RO">
    /// The ro.
    /// </param>
    protected internal bool AcquireFS(bool RO) {
      MainFS = new FileReaderWriter(fds.Filename, RO);
      return true;
    }

    /// <summary>
    /// The reset fs.
    /// </summary>
    protected internal void resetFS() { behindBom(MainFS); }

    /// <summary>
    /// The reset wfs.
    /// </summary>
    protected internal void resetWFS() { behindBom(WorkFS); }

    /// <summary>
    /// The release streams.
    /// </summary>
    protected internal void ReleaseStreams() {
      ReleaseWFS();
      ReleaseFS();
    }

    /// <summary>
    /// The release wfs.
    /// </summary>
    protected internal void ReleaseWFS() {
      if (WorkFS == null)
        return;

      WorkFS.Close();
      WorkFS = null;
    }

    /// <summary>
    /// The release fs.
    /// </summary>
    protected internal bool ReleaseFS() {
      if (MainFS == null)
        return false;

      MainFS.Flush();
      MainFS.Close();
      MainFS = null;
      return true;
    }
  }
}
