/*
 * Defines section detection on a string. Each method returns an int and fills lists of TxtSec02
 * through out parameters. Detect2 gives all, non-tag and tag sections. Detect adds secsLets,
 * secsNum, secsWSp and secsSpc.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public interface StrDetectIF 
    {
        int Detect2(string s, out List<TxtSec02> secsAll, out List<TxtSec02> secsNonTag, out List<TxtSec02> SecsTag);
        int Detect(string s, out List<TxtSec02> secsAll, out List<TxtSec02> secsNonTag, out List<TxtSec02> secsTag, out List<TxtSec02> secsLets, out List<TxtSec02> secsNum, out List<TxtSec02> secsWSp, out List<TxtSec02> secsSpc);
    }
}
