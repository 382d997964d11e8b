/*
 * Lists the formats used by converter plugins; PluginCvIF exposes one of them as Fmt. The values
 * are implicit and follow declaration order, so file is 0 and json is 5. Inserting a member
 * renumbers every member after it.
 */
namespace Telvinia.Data.Base
{
    public enum FmtEnum
    {
        file,
        strng,
        rawTM,
        tulist,
        common,

        json,

        csv,
        xlsx,
        xml,
        trados2005,
        intouchxmlwin,
        intouchxmlalm,
        tc3alarm,
        eggerscript,
        jcatiaimg,
        jcatiatl,
        jcatiaprj,
        jcatiaall,
        optPara,
        tmx,
        tbx,
        tm,
        wcf,
        tia,
        lokalise,
        xnaber,
        te,
        dtx,
        jsontiacount,
        lines,
        optima,
        siemenspl,
        rdl,
        nbk,
        streichliste_v1_jca,
        prjinfo_jca,
        xlxgrp,
        shellprojektfile,
        NV_Z9,
        PFTableEscaped
    }
}
