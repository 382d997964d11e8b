/*
 * Converts folder and file settings to and from a pair of JSON objects. The folders object carries
 * Typ plus the Work, Source and Target paths, and the files object carries Pattern and Overwrite.
 * On reading, Typ selects the subclass. On writing, the runtime type selects the Typ value and the
 * paths written.
 */
using System;
using Telvinia.Component;
using Telvinia.Data.Base;


namespace Telvinia.TE.DataSource.CVMore
{
    public static class ExProjektFilesFolderSrcTgtAbs
    {
        public const string Work = "Work";
        public const string Source = "Source";
        public const string Target = "Target";
        public const string Pattern = "Pattern";
        public const string OVERWRITE = "Overwrite";
        public const string Filename = "Filename";
        public const string srctgtwrk = "srctgtwrk";
        public const string srctgt = "srctgt";
        public const string Typ = "Typ";
        public const string NullValue = null;

        public static ProjektFilesFolderSrcTgtAbs FromJson(J jfo, J jfi)
        {
            var jo = jfo as JObj;
            var ji = jfi as JObj;
            // Typ must be "srctgt" or "srctgtwrk"; any other value reaches throw null.
            var typ = jo.getJStr(Typ);

            if (typ.Equals(srctgt))
            {
                // Overwrite defaults to false when missing from the files object.
                return new ProjektFilesFolderSrcTgt(jo.getJStr(Source), jo.getJStr(Target), ji.getJStr(Pattern), ji.getBoolOrSubs(OVERWRITE, false));

            }
            else if (typ.Equals(srctgtwrk))
            {
                return new ProjektFilesFolderSrcTgtWrk(jo.getJStr(Work), jo.getJStr(Source), jo.getJStr(Target), ji.getJStr(Pattern), ji.getBoolOrSubs(OVERWRITE, false));

            }
            // Throwing null raises a NullReferenceException.
            throw null;
        }
        /// <summary>
        /// The tuple is returned as (files, folders), the reverse of FromJson's parameter order, so
        /// callers must deconstruct in this order.
        /// </summary>
        public static (JObj i, JObj o) ToJson(ProjektFilesFolderSrcTgtAbs d)
        {
            JObj jo = new JObj();
            JObj ji = new JObj();
            ji.Add(Pattern, d.FilePattern);
            ji.Add(OVERWRITE, d.Overwrite);


            // The work variant writes its raw input and output paths, while the plain variant
            // writes pathin and pathout.
            if(d is ProjektFilesFolderSrcTgtWrk dd)
            {
                jo.Add(Typ, srctgtwrk);
                jo.Add(Work, dd.pathwrk);
                jo.Add(Source, dd.pathinraw);
                jo.Add(Target, dd.pathoutraw);
                return (ji, jo);

            }
            else if (d is ProjektFilesFolderSrcTgt dd1)
            {
                jo.Add(Typ, srctgt);
                jo.Add(Source, dd1.pathin);
                jo.Add(Target, dd1.pathout);
                return (ji, jo);
            }
            throw null;

        }

    }
}
