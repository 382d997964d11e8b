/*
 * Flag set of context kinds, each a distinct power of two.
 */
using System;

namespace Telvinia.Data.Base
{
  [Flags]
  public enum ContextTypes
  {
    None = 0,
    Cut = 1,
    Copy = 2,
    Paste = 4,
    Delete = 8,
    Undo = 16,
    Redo = 32,
    Search = 64,
    Replace = 128,
    Filter = 256,
    Print = 512,
    NoneTranslatable = 1024,
    MainFormWindow = 2048,
    DataSource = 4096,
    TranslationMemory = 8192,
    Bilingual = 16384,
    /// <summary>
    /// int.MaxValue sets bits 0 to 30, so Anything contains every flag above.
    /// </summary>
    Anything = int.MaxValue
  }
}//ns
