/*
 * Builds a similarity filter from a dialog. PrepareDialog creates the dialog and seeds it from any
 * FilterSimilarity already in para.Filters. PrepareFilter then turns the dialog's choice into a
 * new FilterSimilarity and sets it as Delegate. PrepareFilter reads the dialog field, so
 * PrepareDialog has to run first.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterPunkt : AbsBulkFilterDelegate<frmSimilarityFilter>
  {
    private frmSimilarityFilter dialog;

    public BulkFilterPunkt() :
      base(FilterBits.Punctuation, "mnuViewFilterPunctuation")
    { }


    public override frmSimilarityFilter Dialog { get { return dialog; } }


    public override void PrepareDialog()
    {
      dialog = new frmSimilarityFilter(para.Session);
      // i counts the FilterSimilarity entries seen and is passed to setDefaultStringValue; if it
      // stays 0, the defaults below are applied. With several such filters, each one overwrites
      // the dialog values, so the last one wins.
      int i = 0;
      foreach (var f in para.Filters)
      {
        if (f is FilterSimilarity)
        {
          i++;
          var s = ((FilterSimilarity)f).SimFilter;
          if (s.Characters != null)
          {
            // A new list is built, so the dialog gets its own copy instead of the existing
            // filter's list.
            dialog.Characters = new List<char>(s.Characters);
            dialog.setDefaultStringValue(i);
          }
          if (s.Strings != null)
          {
            dialog.Strings = new List<string>(s.Strings);
            dialog.setDefaultCheckBox();
          }
          dialog.UseASCII = s.UseASCII;
        }
      }
      //if no such filter filter has been found, the dialog is inizialized
      //with default values
      if (i == 0)
      {
        dialog.setDefaultCheckBox();
        dialog.setDefaultStringValue(i);
      }
    }

    protected override void PrepareFilter()
    {
      // A string choice yields a Strings filter with no character list; otherwise a Characters
      // filter is built with no string list. Digits is never chosen here.
      if (dialog.WantsString)
        Delegate = new FilterSimilarity(SimilarityType.Strings, null, dialog.Strings, para.Culs, dialog.UseASCII);
      else
        Delegate = new FilterSimilarity(SimilarityType.Characters, dialog.Characters, null, para.Culs, dialog.UseASCII);
    }
  }
}
