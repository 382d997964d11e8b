// Stand-in for a DockPanelSuite theme package (the VS2005/VS2012/VS2015 themes are not served here).
// DockPanelSuite 3.1.1 shows no window until DockPanel.Theme is set to a theme of its own; this is the plainest one:
// the package's own default parts (taken from its internal DefaultTheme) with the skin the form gives it.
// The auto-hide strip spans the whole panel and relies on a window region to let the docked windows show through;
// Mono does not clip child controls by region, so the strip is kept behind the docked windows.
using System;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class PlainTheme : ThemeBase
    {
        class StripBehind : DockPanelExtender.IAutoHideStripFactory
        {
            readonly DockPanelExtender.IAutoHideStripFactory factory;

            public StripBehind(DockPanelExtender.IAutoHideStripFactory factory)
            {
                this.factory = factory;
            }

            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                AutoHideStripBase strip = factory.CreateAutoHideStrip(panel);
                strip.ParentChanged += (o, e) => strip.SendToBack();
                strip.Layout += (o, e) => strip.SendToBack();
                return strip;
            }
        }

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
            Extender.AutoHideStripFactory = new StripBehind(Extender.AutoHideStripFactory);
            Skin = skin;
        }
    }
}
