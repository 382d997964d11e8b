/*
 * Describes one toolbar action: its key, title, run routine, and delegates for its enabled and
 * quiet-mode checks. Enabled is a cached copy that stays false until Upd evaluates the check.
 * Silent and PromptOnEnd instead call their delegate on every read.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Telvinia.Resources;

namespace Telvinia.Component;

public class VMAction : INotifyPropertyChanged {
  bool Enabled_;

  public event PropertyChangedEventHandler? PropertyChanged;

  public void onPrpChged(string n) => PropertyChanged?.Invoke(this, new(n));

  public override string ToString() => Key + ": " + Title;
  public bool Flip     { get; }
  public ErrLvl ConfirmReq { get; } = ErrLvl.Exception;

  public VMAction(string key, Func<PrgSinkIF, ActionErrors> run, Func<bool> enabled, string prgText,
    Func<bool> silent) {
    Key = key;
    Run = run;
    gEnabled = enabled;
    Title = prgText;
    gSilent = silent;
    // The check ignores case, so a key such as "ViceVersa" lowers to "viceversa", contains
    // "versa", and sets Flip to true.
    Flip = Key.ToLower().Contains("versa");

  }

  public string Key      { get; }
  public string ImgKey   => S.UI.IK.FromActionKey(Key);
  public Func<PrgSinkIF, ActionErrors> Run  { get; }

  internal Func<bool> gEnabled { get; }
  public bool Enabled {
    get => Enabled_;
    set {
      // Returning early on an equal value means PropertyChanged fires only on a real change.
      if (Enabled == value) return;
      Enabled_ = value;
      onPrpChged(nameof(Enabled));
    }
  }

  public string Title { get; }

  public bool Silent => gSilent();
  private Func<bool> gSilent { get; }

  public bool PromptOnEnd       => !Silent;
  public void Upd()             => Enabled = gEnabled();
}
