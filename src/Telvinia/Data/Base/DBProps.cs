/*
 * Holds the descriptive values of one stored record, all filled by the constructor. Art,
 * KundenNummer, OrgName, Fertig, ProjektNummer, Sprachen and Projektierung can be changed
 * afterwards. Version and the create and change dates and users can be set only at construction.
 */
namespace Telvinia.Data.Base {

    using System;

    public class DBProps {
        public string Art { get; set; }
        /// <summary>
        /// KundenNummer is a public field, not a property, so code that enumerates properties by
        /// reflection does not see it.
        /// </summary>
        public string KundenNummer;
        public string OrgName { get; set; }
        public bool Fertig { get; set; }
        public string ProjektNummer { get; set; }
        public string Sprachen { get; set; }
        public string Projektierung { get; set; }
        public DateTime CreateDate { get; private set; }
        public DateTime ChangeDate { get; private set; }
        public string CreateUser { get; private set; }
        public string ChangeUser { get; private set; }
        public int Version { get; private set; }

        /// <summary>
        /// Parameters map as follows: kundennr to KundenNummer, languages to Sprachen, projecttype
        /// to Projektierung, and statefinished to Fertig.
        /// </summary>
        public DBProps(
                    string art,
                    string kundennr,
                    string orgname,
                    string projektnr,
                    string languages,
                    string projecttype,
                    string dbname,
                    int version,
                    bool statefinished,
                    DateTime createdate,
                    DateTime changedate,
                    string createuser,
                    string changeuser ) {
            this.Art = art;
            this.KundenNummer = kundennr;
            this.OrgName = orgname;
            this.ProjektNummer = projektnr;
            this.Sprachen = languages;
            this.Projektierung = projecttype;
            this.Version = version;
            this.Fertig = statefinished;
            this.CreateDate = createdate;
            this.ChangeDate = changedate;
            this.CreateUser = createuser;
            this.ChangeUser = changeuser;
        }

    }

}
