/*
 * Flag enum: amb, mul, ucp and sgl are separate bits; NONE is zero.
 */
using System;

namespace Telvinia.Data.Base
{
  [Flags]
  public enum ComprStateEnum
  { NONE=0,amb=1,mul=2,ucp=4,sgl=8}
}
