using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.TE.DataSource.CVMore
{
    public class cvTiaPrjToBWL
    {
        public static string getNameScreens(string hmi) => hmi + " Screens";
        public static string getNameTextlist(string hmi) => hmi + " Textlists";
        public static readonly cvTiaPrjToBWL Instance = new cvTiaPrjToBWL();
        private cvTiaPrjToBWL()
        { }
        public BlackWhiteList Vice2(TIAPrjInf tias)
        {
            int tli = 0;
            int imgi = 0;
            List<BlackWhiteListEntry> pl01 =
                tias.Tl_s.Select(p => new BlackWhiteListEntry(getNameTextlist(tias.hmiName), (tli++).ToString(), p, string.Empty)).ToList();

            List<BlackWhiteListEntry> pl02 =
                tias.Imgs.Select(p => new BlackWhiteListEntry(getNameScreens(tias.hmiName), (imgi++).ToString(), p, string.Empty)).ToList();

            return new BlackWhiteList(tias.hmiName, pl02, pl01);
        }
        public (BlackWhiteList, BlackWhiteList) Vice1(TIAPrjInf tias)
        {
            int tli = 0;
            int imgi = 0;
            List<BlackWhiteListEntry> pl01 =
                tias.Tl_s.Select(p => new BlackWhiteListEntry(tias.hmiName, (tli++).ToString(), p, string.Empty)).ToList();

            List<BlackWhiteListEntry> pl02 =
                tias.Imgs.Select(p => new BlackWhiteListEntry(tias.hmiName, (imgi++).ToString(), p, string.Empty)).ToList();

            BlackWhiteList ret1 = new BlackWhiteList(tias.hmiName, pl02);
            BlackWhiteList ret2 = new BlackWhiteList(tias.hmiName, pl01);
            return (ret1, ret2);
        }
    }
}
