/*
 * Shared string constants naming object and text identifier fields and a header text; zzz is
 * declared null.
 */
using System;

namespace Telvinia.TE.DataSource {

  public static class WCCConstants {
    public const String OBJ = "Object";
    public const String OBJID = "ObjectId";
    public const String TXTID = "TextId";
    public const String TEXTID = "Text-ID";
    public const String HEADER = "TEXT LIBRARY";
    public const String zzz = null;
  }
}
