/*
 * Maps an int index to a System.Text.Encoding through an indexer.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
  public interface CodingMapperIF
  {
    System.Text.Encoding this[int i] { get; }
  }
}
