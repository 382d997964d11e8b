/*
 * A grid column descriptor titled Text that displays each entry's Txt and compares with two
 * BelnerenTrmTxt instances, one built with true and one with false.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE {

  public class ColDscStrTrmTxt : ColDscStrLong<TrmIF> {

    public ColDscStrTrmTxt ()
      : base ("Text", new List<BelnerenAbsInvertible<TrmIF>> (){
        new BelnerenTrmTxt(true),
        new BelnerenTrmTxt(false)
      }) {
    }

    public override object getDspVal (TrmIF o) {
      return o.Txt;
    }
  }
}
