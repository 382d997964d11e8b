/*
 * Declares the contract for a terminology term. The term carries its text, culture, type,
 * category, part of speech, description, priority, change data and owning relation, plus match
 * state used during matching. Values can be copied from another term or from data records, and the
 * term can be cloned.
 */
using System;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// This shared base gives both terms and descriptions a text property and a way to reach a
    /// TrmIF.
    /// </summary>
    public interface TrmOrDscIF
    {
        TrmIF TrmIF { get; }

        string Txt { get; set; }
    }

    public interface TrmIF : TrmOrDscIF
    {
        /// <summary>
        /// MatchPercent, HasTargetMatch and Frequency are settable, so they can be written during
        /// matching.
        /// </summary>
        int MatchPercent { get; set; }
        bool HasTargetMatch { get; set; }
        int Frequency { get; set; }
        TrmDscIF dscobj { get; }

        TrmIF Clone();

        TxtCul TxtCul { get; }
        void SetValsEx(TrmDataEx td);
        void SetVals(TrmIF trm);
        void SetVals(TrmData td);
        void SetVals(TrmData td, DateTime chd, string crus);
        TrmDataEx data { get;  }

        RelIF rel { get; set; }
        /// <summary>
        /// RelID is read-only, while rel can be reassigned.
        /// </summary>
        Guid RelID { get; }

        Guid UID { get; set; }
        TermType Typ { get; set; }
        Cul Cul { get; set; }
        string Cat { get; set; }
        PartOfSpeech POS { get; set; }
        string Dsc { get; set; }
        int Pri { get; set; }

        DateTime ChangeDate { get; set; }
        string ChangeUser { get; set; }
        DateTime CreateDate { get; set; }
        string CreateUser { get; set; }

        bool isNonWord { get; }
        bool isAbb { get; }
        bool isTerm { get; }
        bool isAbbOrTerm { get; }

        TrmFlagsIF Flags { get; }
    }
}
