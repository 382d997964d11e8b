/*
 * Adds no members to JSONLoaderSaverAbsAng.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
   public abstract class JSONLoaderSaverMultiGal<T> : JSONLoaderSaverAbsAng<T> where T : DataAngBase
   {
   }
}
