/*
 * Binds a toolbar button to an action, taking its key, title and enabled check, with the icon
 * defaulting to the action's image key. The constructor calls Upd, so Enabled reflects the check
 * straight away; later Upd calls refresh it and raise PropertyChanged only when it changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Telvinia.Component;

public class VMButton : INotifyPropertyChanged
{
  bool Enabled_;

  public event PropertyChangedEventHandler? PropertyChanged;

  public void onPrpChged(string n) => PropertyChanged?.Invoke(this, new(n));

  public VMButton(VMAction action): this(action, action.ImgKey) { }
  public VMButton(VMAction action, string icon): this(action.Key, 
    action.Title, icon, action.gEnabled, action) { }

  public bool Vis { get; set; } = true;

  public VMButton(string key, string text,
    string icon, Func<bool> enabled, VMAction action)
  {
    Key = key;
    Text = text;
    Icon = icon;
    // When built from an action, this is the action's own delegate, so button and action evaluate
    // the same check.
    gEnabled = enabled;
    Action = action;
    Upd();
  }

  public void Upd()
  {
    Enabled = gEnabled();
    // Same rule as the action's Flip: the lowered key must contain "versa".
    Flip = Key.ToLower().Contains("versa");
  }

  public string   Key     { get; }
  public bool     Flip    { get; private set; }
  public string   Text    { get; }
  public string   Icon    { get; }
  public Func<bool> gEnabled { get;}

  public bool Enabled {
    get => Enabled_;
    set {
      if (Enabled == value) return;
      Enabled_ = value;
      onPrpChged(nameof(Enabled));
    }
  }

  public VMAction Action { get; }

  public static List<string> Flips { get; } = new(){ "arrOrange" };
}
