/*
 * Converts an object to a Guid: null and DBNull give Guid.Empty, and a boxed Guid is unboxed.
 * Anything else, a Guid string included, throws.
 */
using System;

namespace Telvinia.Data.Base {
  public static class ExToGuid {
    /// <summary>
    /// Wie normale Convertierung - nur besser lesbar.
    /// </summary>
    public static Guid ToGuid(this object o) {
      if (o == null || o is System.DBNull) {
        return System.Guid.Empty;
      } else if (o is Guid) {
        return (Guid)o;
      } else {
        throw new ArgumentException("Invalid conversion to Guid");
      }
    }

  }
}
