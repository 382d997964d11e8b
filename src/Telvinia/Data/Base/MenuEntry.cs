/*
 * Menu items tagged with five on/off flags. The flag sets are kept as fixed presets, and
 * MenuItemEntry pairs a ToolStripItem with its index and flag set.
 */
using Telvinia.Component;
using System.Windows.Forms;

namespace Telvinia.Data.Base
{
  public class MenuEntry
  {
    /// <summary>
    /// The flags follow the constructor order te, teext, tenet, tenetext, tee. NETEXT_ONLY sets
    /// only tenetext, and NONE sets none.
    /// </summary>
    public static readonly MenuEntry NETEXT_ONLY = new MenuEntry( false, false, false, true,  false ) ;
    public static readonly MenuEntry ENT_NET    = new MenuEntry( false, false, true,  true,  true ) ;
    public static readonly MenuEntry ENTNETEXT  = new MenuEntry( false, false, false, true,  true ) ;
    public static readonly MenuEntry EXTPLS     = new MenuEntry( false, true,  true,  true,  true ) ;
    public static readonly MenuEntry All        = new MenuEntry( true,  true,  true,  true,  true ) ;
    public static readonly MenuEntry NONE       = new MenuEntry( false, false, false, false, false ) ;

    public MenuEntry ( bool te, bool teext, bool tenet, bool tenetext, bool tee )
    {
      this.te = te ;

      this.teext = teext ;

      this.tenet = tenet ;

      this.tenetext = tenetext ;

      this.tee = tee ;
    }

    public bool te { get ; }

    public bool teext { get ; }

    public bool tenet { get ; }

    public bool tenetext { get ; }

    public bool tee { get ; }
  }

  /// <summary>
  /// An immutable pairing; its default value has a null menuitem.
  /// </summary>
  public readonly struct MenuItemEntry
  {
    public int                 index    { get ; }
    public ToolStripItem       menuitem { get ; }
    public MenuEntry           entry    { get ; }

    public MenuItemEntry ( int index, ToolStripItem item, MenuEntry entry )
    {
      this.index = index ;
      this.menuitem = item ;
      this.entry = entry ;
    }

    /// <summary>
    /// Gives "" when the item has no Name; the item itself must not be null.
    /// </summary>
    public override string ToString () => menuitem.Name ?? "" ;
  }
}
