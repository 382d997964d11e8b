/*
 * Extension helpers that return just the file name, without its folder, of each input or output
 * file of a ProjektFilesIF, in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    public static class ExProjektFilesIF
    {
        public static List<string> getFilesNamesIn(this ProjektFilesIF pff) 
            => pff.getFilesIn().Select(p=>p.Name).ToList();
        public static List<string> getFilesNamesOut(this ProjektFilesIF pff) 
            => pff.getFilesOut().Select(p=>p.Name).ToList();
    }
}
