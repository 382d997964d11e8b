/*
 * Generic contract that tests a key for NeedsUpdate and rechecks its row.
 */
namespace Telvinia.Data.Base
{
  public interface CacheUpdaterIF<K, T, V, C>
  {
    C ChcTrn_ { get; }
    bool NeedsUpdate(K k);
    V RecheckRow(K k);
  }//iF
}//ns
