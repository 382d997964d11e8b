/*
 * Builds candidate word pairings from source/target text pairs. Callers first feed every pair to
 * fuelleWoerterlisten, which collects distinct source words filtered by the German stop list and
 * target words filtered by the English one. They then call fillAllocation to size Zuordnung and
 * feed the pairs again to fuelleZuordnung, which scores how often words occur together. Zuordnung
 * is indexed [target word, source word] and has one extra row of per-source sums. A one-word
 * source marks its target cells with -1 and records the pairing in SichereZuordnungen.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
  public class GenerateTerminology {

    public Dictionary<string, string> SichereZuordnungen { get; set; }

    public List<string> Quellwoerter { get; set; }

    public List<string> Zielwoerter { get; set; }

    public double[,] Zuordnung { get; set; }

    public GenerateTerminology() {
      this.Zielwoerter = new List<string>();
      this.Quellwoerter = new List<string>();
      this.SichereZuordnungen = new Dictionary<string, string>();
    }

    public void fillAllocation() {
      // Rows are target words plus one extra sum row at index Zielwoerter.Count, and columns are
      // source words, so 3 target and 2 source words give a 4×2 matrix. Words added to the lists
      // after this call have no cell.
      this.Zuordnung = new double[this.Zielwoerter.Count + 1, this.Quellwoerter.Count];
    }

    /// <summary>
    /// A word is rejected when it equals a stop word by ordinal String.Equals or has at most one
    /// character.
    /// </summary>
    private bool validateWord(string w, List<string> stops) {
      if (containsStop(w, stops)) return false;
      if (w.Length <= 1) return false;
      return true;
    }
    private bool containsStop(string w, List<string> stops) {
      for (int i = 0; i < stops.Count; i++) {
        if (w.Equals(stops[i])) return true;
      }
      return false;
    }

    string xformTxt(string s) {
      var sb = new System.Text.StringBuilder();
      foreach (char t in s) {
        // was im wort zulässig ist
        if (Char.IsLetter(t) || (t.Equals('_'))) {
          sb.Append(t);
        } else {
          sb.Append(' ');
        }
      }
      // Letters and underscores are kept and everything else becomes a space, so splitting
      // separates there; "Öl-Filter 2x" gives "öl filter  x".
      return sb.ToString().ToLower().Trim();
    }

    public void fuelleWoerterlisten(TxtPair tp) {
      string src = xformTxt(tp.Src);
      string tgt = xformTxt(tp.Tgt);
      // Pairs whose cleaned source has one character or none add no words, not even target words.
      if (src.Length > 1) {
        split(src, Telvinia.Component.StopWords.DE, this.Quellwoerter);
        split(tgt, Telvinia.Component.StopWords.EN, this.Zielwoerter);
      }
    }

    /// <summary>
    /// Appends each piece from SplitTermImport that passes validateWord and is not yet present,
    /// keeping first-seen order.
    /// </summary>
    public void split(string src2, List<String> stops, List<String> wrds) {
      foreach (string  s in Telvinia.Component.StringOps2.SplitTermImport(src2)) {
        if (validateWord(s, stops)) {
          if (!wrds.Contains(s)) {
            wrds.Add(s);
          }
        }
      }
    }

    /// <summary>
    /// Unlike split, this applies no stop-word or length filter and only drops duplicates.
    /// </summary>
    private string[] splitWSNoDuplicates(string txt) {
      var words = new List<string>();
      foreach (var s in Telvinia.Component.StringOps2.SplitTermImport(txt)) {
        if( !words.Contains(s)) words.Add(s);
      }
      return words.ToArray();
    }
    // ermittelt anhand einen Wortpaares den Zuordnungswert eines Wortpaares
    public void fuelleZuordnung(TxtPair tp) {
      string src = xformTxt(tp.Src);
      string tgt = xformTxt(tp.Tgt);
      string[] quell_w1_small = splitWSNoDuplicates(src);

      // 1_zu_1 Zuordnungen
      if (quell_w1_small.Length == 1 && src.Length > 1) {
        // A source of one distinct word counts as a sure pairing: each valid target word's cell
        // becomes -1, and only the first target text seen for that source is kept in
        // SichereZuordnungen. This branch leaves the sum row unchanged.
        int q = this.Quellwoerter.IndexOf(quell_w1_small[0]);
        if (q != -1) {
          string[] ziel_w_small = splitWSNoDuplicates(tgt);
          foreach (string w in ziel_w_small) {
            if (validateWord(w,Telvinia.Component.StopWords.EN)) {
              int z = this.Zielwoerter.IndexOf(w);
              this.Zuordnung[z, q] = -1;
              if (!this.SichereZuordnungen.ContainsKey(src)) {
                this.SichereZuordnungen.Add(src, tgt);
              }
            }
          }
        }
      } else { // Zellen und Stops_ersetzen aufteilen
        if (src.Length > 1) {
          foreach (var w in quell_w1_small) {
            int q = this.Quellwoerter.IndexOf(w);
            // For a known source word, the sum row gains 1/n per text, where n is the number of
            // distinct target pieces; texts with 4 and 2 pieces give 0.25 + 0.5 = 0.75.
            var ziel_w_small = splitWSNoDuplicates(tgt);

            // Spaltensumme
            if (q != -1) this.Zuordnung[this.Zielwoerter.Count, q] =
                this.Zuordnung[this.Zielwoerter.Count, q] + 1/((double)(ziel_w_small.Length));

            if (validateWord(w,Telvinia.Component.StopWords.DE)) {
              foreach (var z in ziel_w_small) {
                int y = this.Zielwoerter.IndexOf(z);
                if (validateWord(z, Telvinia.Component.StopWords.EN)) {
                  // A cell fixed at -1 by a one-word source stays -1, so later texts cannot turn
                  // it into a score.
                  if (this.Zuordnung[y, q] != -1) {
                    // n counts stop words too, so they dilute the share: in "the oil filter",
                    // "oil" and "filter" get 1/3 each.
                    this.Zuordnung[y, q] = this.Zuordnung[y, q] + 1 / ((double)(ziel_w_small.Length));
                  }
                }
              }
            }
          }
        }
      }
    }
  }
}
