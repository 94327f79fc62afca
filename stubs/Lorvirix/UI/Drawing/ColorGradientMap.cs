// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lorvirix.Drawing
{
    /// <summary>A vertical two-colour gradient used to paint a background.</summary>
    public class ColorGradientMap
    {
        public ColorGradientMap(Color top, Color bottom)
        {
            Top = top;
            Bottom = bottom;
        }

        public Color Top { get; }

        public Color Bottom { get; }

        public void Fill(Graphics graphics, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            using (var brush = new LinearGradientBrush(bounds, Top, Bottom, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(brush, bounds);
            }
        }
    }
}
