/*
 * Reads the settings shared by DataAngBase loaders. Projektordner is resolved relative to json.
 * Translation Memory defaults to null, AllowDBDrops to false and ShowMessageBoxes to true. The
 * tuple order (folder, show, allow, memory, schema) differs from the order in which the fields are
 * read.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;

namespace Telvinia.TE.DataSource.CVMore
{
   public abstract class JSONLoaderSaverAbsAng<T> : JSONLoaderSaverAbs<T> where T : DataAngBase
   {
      protected (string, bool, bool, string, string) fromJSONBase(JObj j, string json)
      {
         var prj_f = j.getRelPath("Projektordner", json);
         var trm = j.getJStrOrNull("Translation Memory");
         var allow = j.getBoolOrFalse("AllowDBDrops");
         var show = j.getBoolOrSubs("ShowMessageBoxes", true);
         var schema = j.getJStrOrSubs("Kalkulationsschema", ("Kalkulationsschema"));
         return (prj_f, show, allow, trm, schema);
      }
      /// <summary>
      /// The default schema name is formatted from kdNo and prjNo with the pattern
      /// "Kalkulationsschema {0}-{1}"; it applies only when the JSON has no Kalkulationsschema.
      /// </summary>
      protected (string, bool, bool, string, string) fromJSONBase(JObj j, string json,
         int kdNo, string prjNo)
      {
         var prj_f = j.getRelPath("Projektordner", json);
         var trm = j.getJStrOrNull("Translation Memory");
         var allow = j.getBoolOrFalse("AllowDBDrops");
         var show = j.getBoolOrSubs("ShowMessageBoxes", true);
         var schema = j.getJStrOrSubs("Kalkulationsschema", ("Kalkulationsschema {0}-{1}".exFmt(kdNo, prjNo)));
         return (prj_f, show, allow, trm, schema);
      }

   }
}
