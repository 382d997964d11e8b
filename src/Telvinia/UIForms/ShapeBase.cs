using System.Drawing;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A box drawn in a GraphControl, with four connectors for lines: 0 bottom, 1 left, 2 right, 3 top.
    /// </summary>
    public abstract class ShapeBase
    {
        public Rectangle Bounds { get; set; }
        public Connector[] Connectors { get; }

        protected ShapeBase()
        {
            Connectors = new[] { new Connector(this, 0.5f, 1f), new Connector(this, 0f, 0.5f), new Connector(this, 1f, 0.5f), new Connector(this, 0.5f, 0f) };
        }

        public abstract void Paint(Graphics g, bool selected);

        /// <summary>A point on the border of a shape where a line ends.</summary>
        public class Connector
        {
            private readonly ShapeBase shape;
            private readonly float fx, fy;

            public Connector(ShapeBase shape, float fx, float fy)
            {
                this.shape = shape;
                this.fx = fx;
                this.fy = fy;
            }

            public Point Point => new Point(shape.Bounds.X + (int)(shape.Bounds.Width * fx), shape.Bounds.Y + (int)(shape.Bounds.Height * fy));
        }
    }
}
