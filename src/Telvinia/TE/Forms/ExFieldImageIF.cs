using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Drawing.Text;
using Telvinia.Resources;
using Telvinia.Component;

namespace Telvinia.TE.Forms
{
    public static class ExFieldImageIF
    {
        // Padding für die Darstellung
        public const int PAD = 2;

        // Positionen der einzelnen Datenzeilen
        public const int YLINE1 = 2;
        public const int YLINE2 = YLINE1 + 15;
        public const int YLINE3 = YLINE2 + 15;

        // Höhen der Datenzeilen
        public const int HLINE1 = 15 + PAD + 2;
        public const int HLINE2 = HLINE1 + 15;
        public const int HLINE3 = HLINE2 + 15;
        public const int HLINE4 = HLINE3 + 15;

        public const int zzzz = 0;


        public static Panel getToolTip(this FieldImageIF img)
        {
            return CreateToolTipPanel(img.Description, !img.IsRecognized);
        }

        public static string getText(this FieldImageIF img)
        {
            return ExString.exJoin(", ", img.Description.Select((p) => S.exFmt("{0}: {1}", p.Item1, p.Item2)));
        }

        #region GET ToolTipPanel
        
        /// <summary>
        /// Creates a panel containing a parameter list
        /// </summary>
        public static Panel CreateToolTipPanel(List<(string, string)> l, bool error)
        {
            // If we have nothing to display, we have nothing to return
            if (l.Count < 1) return null;

            // The main panel containing the others
            FlowLayoutPanel p = new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlowDirection = FlowDirection.TopDown
            };

            // Set Background Color, depending on the error flag:
            p.BackColor = error ? Color.PaleVioletRed : SystemColors.Info;

            // Create display pairs:
            p.Controls.AddRange(CreateLabels(l).ToArray());

            // Return the main panel
            return p;
        }

        #region CreateLabels

        private static List<Control> CreateLabels(List<(string, string)> list)
        {
            return list.Select((p) => CreateLabels2(p.Item1, p.Item2)).ToList();
        }

    /// <summary>
    /// Creates two labels in a FlowLayoutPanel
    /// </summary>
    private static Control CreateLabels2(string text1, string text2)
    {
      // Flow Panel for the two labels
      FlowLayoutPanel p = new FlowLayoutPanel
      {
        AutoSize = true,
        AutoSizeMode = AutoSizeMode.GrowAndShrink,
        FlowDirection = FlowDirection.LeftToRight
      };

            // Set textual content
            ToolTipLabel label1 = new ToolTipLabel(text1)
            {
                Size = new Size(70, 13)
            };

            ToolTipLabel label2 = new ToolTipLabel(text2.exMaxLenEllipsis(54));

            // Now testing if we need to display the first label:
            if (text1.exIsNotNullOrWS()) p.Controls.Add(label1);
            p.Controls.Add(label2);

            return p;
        } 

    #endregion

    #endregion
		
	public static Size GetSize(this FieldImageIF img, Graphics g)
	{
		Size sz = GDI.GetTextSize(g, img.Font, Pad(img.VisLength));
		sz.Width += 3;
		sz.Height += 3;
		return sz;
	}
	
	
        /// <summary>
        /// Zeichnet ein FieldImageIF an die angegebene Position, wenn es innerhalb des Clip-Bereichs liegt
        /// Gibt die Größe des gezeichneten Bereichs zurück
        /// </summary>
        public static Size Draw(this FieldImageIF img, Graphics g, int x, int y, Rectangle clip)
        {
            Region region = g.Clip;
            g.SetClip(clip);

            SizeF fs = g.MeasureString(Pad(img.VisLength), img.Font);
            Rectangle imgrect = new Rectangle(x + 1, y + 1, (int)fs.Width, (int)fs.Height - 1);
            g.FillRectangle(Brushes.AliceBlue, imgrect);
            g.DrawString(img.VisText, img.Font, Brushes.Black, new RectangleF(x + 2, y + 1, imgrect.Width, imgrect.Height));
            g.DrawRectangle(Pens.Black, imgrect);

            g.Clip = region;
            region.Dispose();

            return new Size((int)fs.Width + 3, (int)fs.Height + 3);
        }

        /// <summary>
        /// Zeichnet ein FieldImageIF an die angegebene Position, wenn es innerhalb des Clip-Bereichs liegt
        /// Gibt die Größe des gezeichneten Bereichs zurück
        /// </summary>
        public static Size DrawGDI(this FieldImageIF img, Graphics g, int x, int y, Rectangle clip)
        {
            RectangleF gClip = g.ClipBounds;
            g.SetClip(clip);

            Size textSize = GDI.GetTextSize(g, img.Font, Pad(img.VisLength));
            Rectangle f = new Rectangle(x + 1, y + 1, textSize.Width, textSize.Height - 1);
            Rectangle imgrect = Rectangle.Intersect(f, clip);
            g.FillRectangle(Brushes.AliceBlue, f);
            GDI.DrawString(img.VisText, g, img.Font, Color.Black, Color.AliceBlue, x + 2, y + 1, imgrect);
            g.DrawRectangle(Pens.Black, f);

            g.SetClip(gClip);

            return new Size(textSize.Width + 3, textSize.Height + 3);
        }

        private static string Pad(this int l)
        {
            return "".PadLeft(l, 'X');
        }
    }
}
