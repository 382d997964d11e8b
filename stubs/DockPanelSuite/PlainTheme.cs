// Stand-in for a DockPanelSuite theme package (the VS2005/VS2012/VS2015 themes are not served here).
// DockPanelSuite 3.1.1 shows no window until DockPanel.Theme is set to a theme of its own; this is the plainest one:
// the package's own default parts (taken from its internal DefaultTheme) with the skin the form gives it.
using System;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme(DockPanelSkin skin)
        {
            var defaults = (ThemeBase)Activator.CreateInstance(typeof(ThemeBase).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme"), true);
            foreach (var p in typeof(DockPanelExtender).GetProperties())
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    var factory = p.GetValue(defaults.Extender, null);
                    if (factory != null)
                        p.SetValue(Extender, factory, null);
                }
            }
            Skin = skin;
        }
    }
}
