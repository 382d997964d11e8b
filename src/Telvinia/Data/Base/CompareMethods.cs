/*
 * Four sort orders, text or frequency, ascending or descending, numbered 0–3.
 */
namespace Telvinia.Data.Base
{
  public enum CompareMethods
  {
    TextAscending = 0,
    TextDescending = 1,
    FrequencyAscending = 2,
    FrequencyDescending = 3
  }
}//ns
