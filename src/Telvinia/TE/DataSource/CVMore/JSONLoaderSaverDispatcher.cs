/*
 * Loads only the Typ and Version pair from a JSON object. Writing is not supported and throws
 * NotSupportedException.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;

namespace Telvinia.TE.DataSource.CVMore
{
   public class JSONLoaderSaverDispatcher : JSONLoaderSaverAbs<(string, double)>
   {
      #region fromJSONBase
      public override (string, double) FromJSON(JObj j, string json)
      {
         return getTypVer(j);
      }
      #endregion
      #region toJSONBase
      public override JObj toJSON(ValueTuple<string, double> d)
      {
         throw new NotSupportedException();
      }
      #endregion
   }
}
