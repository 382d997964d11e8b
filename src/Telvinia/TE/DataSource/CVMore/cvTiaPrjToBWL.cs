/*
 * Turns project information into black/white lists. The screens and text lists are numbered
 * separately from 0, either in one list or in two.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.TE.DataSource.CVMore
{
    public class cvTiaPrjToBWL
    {
        /// <summary>
        /// Gives the label for screen entries. For example, for hmi "Panel1" it returns "Panel1
        /// Screens".
        /// </summary>
        public static string getNameScreens(string hmi) => hmi + " Screens";
        public static string getNameTextlist(string hmi) => hmi + " Textlists";
        public static readonly cvTiaPrjToBWL Instance = new cvTiaPrjToBWL();
        private cvTiaPrjToBWL()
        { }
        /// <summary>
        /// Builds one list named after the HMI that holds screen entries and text-list entries.
        /// They are told apart by their "Screens" and "Textlists" labels.
        /// </summary>
        public BlackWhiteList Vice2(TIAPrjInf tias)
        {
            int tli = 0;
            int imgi = 0;
            // The counter in the lambda advances once per element, and ToList runs it right away.
            // For Tl_s ["A","B"], the IDs are "0" and "1".
            List<BlackWhiteListEntry> textlistEntries =
                tias.Tl_s.Select(p => new BlackWhiteListEntry(getNameTextlist(tias.hmiName), (tli++).ToString(), p, string.Empty)).ToList();

            List<BlackWhiteListEntry> screenEntries =
                tias.Imgs.Select(p => new BlackWhiteListEntry(getNameScreens(tias.hmiName), (imgi++).ToString(), p, string.Empty)).ToList();

            return new BlackWhiteList(tias.hmiName, screenEntries, textlistEntries);
        }
        /// <summary>
        /// Returns the screens and text lists as two separate lists. Both lists and all their
        /// entries are labeled with the plain HMI name.
        /// </summary>
        public (BlackWhiteList, BlackWhiteList) Vice1(TIAPrjInf tias)
        {
            int tli = 0;
            int imgi = 0;
            List<BlackWhiteListEntry> textlistEntries =
                tias.Tl_s.Select(p => new BlackWhiteListEntry(tias.hmiName, (tli++).ToString(), p, string.Empty)).ToList();

            List<BlackWhiteListEntry> screenEntries =
                tias.Imgs.Select(p => new BlackWhiteListEntry(tias.hmiName, (imgi++).ToString(), p, string.Empty)).ToList();

            BlackWhiteList screenList = new BlackWhiteList(tias.hmiName, screenEntries);
            BlackWhiteList textlistList = new BlackWhiteList(tias.hmiName, textlistEntries);
            return (screenList, textlistList);
        }
    }
}
