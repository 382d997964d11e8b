/*
 * Dialog-free spelling entry. PrepareFilter builds a FilterSpelling for the target culture with
 * the spell checker held in para.Spellcheck.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.SpellCheck;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterSpelling : AbsBulkFilterDelegateNoForm
  {
    public BulkFilterSpelling()
      : base(FilterBits.Spelling, "mnuViewFilterSpelling") { }

    protected override void PrepareFilter()
    {
      Delegate = new FilterSpelling(para.Culs.Tgt, para.Spellcheck.SpellCheck);
    }
  }
}
