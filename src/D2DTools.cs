/*
 * Extension helpers over System.Drawing rectangles, points, fonts and style names. The rectangle
 * helpers return new values with the offset applied, and the inputs are left unchanged because
 * Rectangle and RectangleF are structs. The LuckyFont overload of MeasureString hands off to the
 * shared UI controller. The Font overload measures the glyph outlines with a GraphicsPath.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Obremex.LuckyDraw.UI;

namespace Obremex.LuckyDraw
{
    public static class D2DTools
    {
        public static RectangleF AddY(this RectangleF rect, float offset)
        {
            return new RectangleF(rect.Left, rect.Top + offset, rect.Width, rect.Height);
        }

        public static RectangleF AddX(this RectangleF rect, float offset)
        {
            return new RectangleF(rect.Left + offset, rect.Top, rect.Width, rect.Height);
        }

        public static RectangleF AddXY(this RectangleF rect, float offsetX, float offsetY)
        {
            return new RectangleF(rect.Left + offsetX, rect.Top + offsetY, rect.Width, rect.Height);
        }

        public static Rectangle ToInt(this RectangleF rect)
        {
            // Each cast truncates toward zero, so Left 3.7 and Width 10.9 become 3 and 10.
            return new Rectangle((int)rect.Left, (int)rect.Top, (int)rect.Width, (int)rect.Height);
        }

        public static RectangleF ToF(this Rectangle rect)
        {
            return new RectangleF((float)rect.Left, (float)rect.Top, (float)rect.Width, (float)rect.Height);
        }

        public static Rectangle AddXY(this Rectangle rect, int offsetX, int offsetY)
        {
            return new Rectangle(rect.Left + offsetX, rect.Top + offsetY, rect.Width, rect.Height);
        }

        public static bool IsInclude(this Rectangle rect, Point pt, int offset = 1)
        {
            // The comparisons are strict, so the default offset of 1 takes in the edges for
            // integer points. For rect (10,10,20,20), Right is 30, so X=30 is accepted and X=31 is
            // rejected. With offset 0 only points strictly inside are accepted.
            return pt.X < rect.Right + offset && pt.X > rect.Left - offset && pt.Y > rect.Top - offset && pt.Y < rect.Bottom + offset;
        }

        public static Size MeasureString(this LuckyFont lf, string text)
        {
            return LuckyDraw.UI.Manager.Instance.Controller.MeasureString(lf, text);
        }

        public static SizeF MeasureString(this Font font, string text)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            GraphicsPath path = new GraphicsPath();
            // The size comes from the bounds of the text's outline path, not from a Graphics
            // measurement. The style enum is cast to int because AddString takes the style as an
            // int.
            path.AddString(text, font.FontFamily, (int)font.Style, font.Size, new PointF(0, 0), StringFormat.GenericTypographic);
            RectangleF rect = path.GetBounds();
            path.Dispose();

            format.Dispose();
            // One is added to each dimension and ToSize truncates. Bounds of 40.6 x 12.2 become
            // 41.6 x 13.2, which gives 41 x 13.
            return new SizeF(rect.Width + 1f, rect.Height + 1f).ToSize();
        }

        public static FontStyle ToFontStyle(this string text)
        {
            // Matches the exact, case-sensitive name of a single FontStyle value. A null, unknown
            // or combined name such as "Bold, Italic" falls through to Regular.
            foreach (var style in Enum.GetValues(typeof(FontStyle)))
            {
                if (style.ToString() == text)
                {
                    return (FontStyle)style;
                }
            }
            return FontStyle.Regular;
        }

        public static FontStyle ToFontWeight(this string text)
        {
            // Uses the same name-to-FontStyle mapping as ToFontStyle.
            foreach (var style in Enum.GetValues(typeof(FontStyle)))
            {
                if (style.ToString() == text)
                {
                    return (FontStyle)style;
                }
            }
            return FontStyle.Regular;
        }
    }
}
