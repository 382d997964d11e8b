/*
 * Read-write property set: text fields, KundenNummer as int and Fertig as bool.
 */
namespace Telvinia.Data.Base
{
  public interface DBPropertiesIF
  {
    string Art { get; set; }

    int KundenNummer { get; set; }

    string OrgName { get; set; }
    bool Fertig { get; set; }

    string ProjektNummer { get; set; }

    string Sprachen { get; set; }

    string Projektierung { get; set; }

  }
}
