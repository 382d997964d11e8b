/*
 * Turns text-list rows into a black/white list named "Textlist". Each row's ID and name become one
 * entry.
 */
using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class cvTiaTL_TOBWL
    {
        public BlackWhiteList Vice(TIATL_s tias)
        {
            List<BlackWhiteListEntry> newBWLEList = new List<BlackWhiteListEntry>();
            foreach (TIATL_ ti in tias.Rows)
            {
                newBWLEList.Add(new BlackWhiteListEntry("Textlist", ti.ID.ToString(), ti.Name, string.Empty));
            }
            return new BlackWhiteList("Textlist", newBWLEList);
        }
    }
}
