/*
 * Turns screen rows into a black/white list named "Bilder". Each row's ID and name become one
 * entry.
 */
using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class cvTiaImgTOBWL
    {
        public BlackWhiteList Vice(TIAImgs tias)
        {
            List<BlackWhiteListEntry> newBWLEList = new List<BlackWhiteListEntry>();
            foreach (TIAImg ti in tias.Rows)
            {
                newBWLEList.Add(new BlackWhiteListEntry("Bilder", ti.ID.ToString(), ti.Name, string.Empty));
            }
            return new BlackWhiteList("Bilder", newBWLEList);
        }
    }
}
