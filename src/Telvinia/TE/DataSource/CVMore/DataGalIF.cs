/*
 * Declares a layered set of interfaces for data sources. The base gives a reference name. The
 * audit-trail level adds file names, an extension, a sheet-to-column map, a culture pair and a
 * field lookup. A generic level adds a typed field object, and the Intouch level fixes that type
 * to OptFldsInt and adds more file and sheet names.
 */
using System;

namespace Telvinia.TE.DataSource.CVMore {

    public interface DataGalIF {
        String RefName { get; }
    }

    public interface OptDataGalAudittrailIF : DataGalIF {
        Component.FileExtEnum ATExt { get; }
        String ATFN { get; }
        String ATFNPro { get; }
        String ATFNVtr { get; }
        String ATFNKrz { get; }
        String ATFNProFull { get; }
        String ATFNVtrFull { get; }
        String ATFNKrzFull { get; }
        Data.Base.sheetToColDiff ATSheetToCols { get; }
        String FldStr { get; }
        Data.Base.CulPair Culs { get; }
        OptFldsAT getFld(String fld);
    }

    public interface OptDataGalAudittrailIF2<F> : OptDataGalAudittrailIF, DataGalIF where F : OptFldsAT {
        F FldObj { get; }
    }

    public interface OptDataGalIntouchIF : OptDataGalAudittrailIF2<OptFldsInt> {
        OptDataIntouch parent { get; set; }
        String IntNBKFN { get; }
        Component.FileExtEnum IntNBKext { get; }
        String IntFNRaw { get; }
        String INTSLSheet { get; }
        String INTSLSheetKunde { get; }
        String INTSLSheetKundeEff { get; }
        String IntSymFNFull { get; }
        String IntFNFull { get; }
    }
}
