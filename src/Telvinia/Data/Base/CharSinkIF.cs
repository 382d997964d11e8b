/*
 * Declares paired character streams keyed by a sub string. CharSinkIF writes chars, strings and
 * lines, copies a whole CharSourceIF through a FileMapperIF and PrgSinkIF, and flushes.
 * CharSourceIF pops chars and bools, reads lines or the rest, and exposes current and peeked
 * chars.
 */
using System;
using System.Collections.Generic;


namespace Telvinia.Data.Base
{
  public interface CharSinkIF : IDisposable
  {
    #region Wrapper
    void Write(char c, string sub);
    void Write(String s, string sub);
    void WriteLine(String s, string sub);

    void Write(CharSourceIF cs, Component.FileMapperIF fm, Component.PrgSinkIF ps);

    List<String> Keys { get; }
    #endregion Wrapper
    void Flush();
  }

  public interface CharSourceIF : IDisposable, DocIF
  {
    bool EOF(string sub);
    char PopChar(string sub);
    bool PopBool(string sub);
    Dictionary<string, char> Curr { get; }
    Dictionary<string, char> Peek { get; }
    List<string> ReadUntilNL(string sub,CSVConf cnf,bool useCurr= true, bool useNL= false);
    String readRest(string sub, bool useCurr= false);
  }
}
