/*
 * Adds up the drawn widths of a document's images whose text offset, from
 * ExDocumentIFTxt.GetTextOffsetWONLCR, lies in an inclusive range. One overload takes integer
 * bounds and the other takes a selection's Start and Stop. Widths come from ExFieldImageIF.GetSize
 * with the given Graphics.
 */
using System.Collections.Generic;
using System.Drawing;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Forms
{
  public static class ExDocIF
  {
    public static int getTotalImageWidth(this DocumentIF d, int start, int stop, Graphics g)
    {
      var cnt = 0;
      var f = d.ImgColl.Poss;
      foreach (var pos in f)
      {
        var m = ExDocumentIFTxt.GetTextOffsetWONLCR(d, pos);
        // Both bounds are inclusive: with start 5 and stop 5, an image at offset 5 is counted.
        if (m < start) continue;
        // The loop ends at the first offset past stop, so later positions are never looked at and
        // the total is only complete when Poss yields ascending offsets.
        if (m > stop) break;
        var sz = ExFieldImageIF.GetSize(d.ImgColl[pos].Image, g);
        cnt += sz.Width;
      }
      return cnt;
    }
    
         public static int getTotalImageWidth(this DocumentIF d, Data.GeneralSelection segment, Graphics g)
         {
             int cnt = 0;
             var f = d.ImgColl.Poss;
             foreach (var pos in f)
            {
                var m = ExDocumentIFTxt.GetTextOffsetWONLCR(d, pos);
                if (m < segment.Start) continue;
                if (m > segment.Stop) break;
                var sz = ExFieldImageIF.GetSize(d.ImgColl[pos].Image, g);
                cnt += sz.Width;
            }
            return cnt;
        }
  }
}
