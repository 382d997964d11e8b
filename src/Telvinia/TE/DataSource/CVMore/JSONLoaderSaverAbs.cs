/*
 * Base class for typed JSON loaders. Subclasses supply FromJSON and toJSON. FromFile reads the
 * file's first JSON object and passes it on, together with the json argument. ToFile writes the
 * object from toJSON to fn. getTypVer reads the Typ and Version fields.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;

namespace Telvinia.TE.DataSource.CVMore
{
   public abstract class JSONLoaderSaverAbs<T> {
      #region fromJSONBase
      public abstract T FromJSON(JObj j, string json);
      #endregion
      #region toJSONBase
      public abstract JObj toJSON(T d);
      #endregion

      #region file
      public T FromFile(string s, string json, PrgSinkIF ps)
      {
         return this.FromJSON(CvCsToJson.I.exLoadFromFile(s, ps).First, json);
      }
      public void ToFile(T d, string fn, PrgSinkIF ps)
      {
         JObj j = toJSON(d);
         CvCsToJson.I.exSaveToFile(j.toDocAgg(fn), fn, ps);
      }
      #endregion

      public (string, double) getTypVer(JObj j)
      {
         return (j.getJStr("Typ"), j.getDbl("Version"));
      }
      /// <summary>
      /// Both fields must match exactly, with Version compared as a double. A file with Version 1.1
      /// fails a check for 1.0 and throws ExcFileJSONTypeRec, which carries the values found.
      /// </summary>
      public (string, double) getCheckedTypVer(JObj j, string t, double v)
      {
         var typ = j.getJStr("Typ");
         var ver = j.getDbl("Version");
         if (typ == t && ver == v) {
            return (typ, ver);
         }
         throw new ExcFileJSONTypeRec(typ, ver);

      }


   }
}
