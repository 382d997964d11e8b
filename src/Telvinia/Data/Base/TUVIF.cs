/*
 * Defines a comparable variant. It holds txt and preParsedText, the DateTime values chd and crd,
 * the strings chu and cru, a TEContentType and prj.
 */
using System;

namespace Telvinia.Data.Base
{
    public interface TUVIF : IComparable<TUVIF>
    {
        string txt { get; }
        DateTime chd { get; }
        DateTime crd { get; }
        string chu { get; }
        string cru { get; }
        TEContentType ct { get; }
        string prj { get; }
        string preParsedText { get; }
    }
}
