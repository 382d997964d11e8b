/*
 * Exposes one shared static instance of a class that has no other members.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base {
  public class CvTrnToTrm {
    public static CvTrnToTrm I = new CvTrnToTrm();
    public CvTrnToTrm() { }
  }
}
