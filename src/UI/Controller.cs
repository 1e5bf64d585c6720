/*
 * Draws text, rectangles and prize pictures with GDI+ onto the Graphics that Manager.Render stores
 * in cache. Text is measured on a private 1x1 bitmap, so layout needs no canvas. Every draw and
 * measure call takes lockGdi. Render already holds that lock while laying out and drawing, and the
 * C# lock is re-entrant on the same thread, so the nested locks do not block there.
 */
using System.Drawing;
using System.Windows.Forms;
using Obremex.CommonLib.UI.drawer;
using Obremex.LuckyDraw.UI.drawer;

namespace Obremex.LuckyDraw.UI.drawer
{
    /// <summary>
    /// 绘制的目标,Cache为窗口显示的画布
    /// </summary>
    public enum GdiScence { Cache }
}

namespace Obremex.LuckyDraw.UI
{
    /// <summary>
    /// 用GDI+在画布上绘制。界面线程绘制,摇号线程计算布局时也要测量文字,GDI+不能同时在两个线程使用,
    /// 所以测量和绘制都在lockGdi中进行。
    /// </summary>
    public class Controller : BaseController
    {
        internal readonly object lockGdi = new object();
        private Graphics measure = Graphics.FromImage(new Bitmap(1, 1));

        //当前正在绘制的画布,由Manager.Render设置
        internal Graphics cache;

        private static Font ToFont(LuckyFont lf)
        {
            // Style and Weight are combined with a bitwise OR into one FontStyle. Every caller
            // creates and disposes its own Font.
            return new Font(lf.Family, lf.Size, lf.Style | lf.Weight);
        }

        public Size MeasureString(LuckyFont lf, string text)
        {
            lock (lockGdi)
            {
                using (Font font = ToFont(lf))
                {
                    // Size.Ceiling rounds up, so 120.3 by 18.6 becomes 121 by 19 and the layout
                    // rectangle is not smaller than the measured text.
                    return Size.Ceiling(measure.MeasureString(text, font));
                }
            }
        }

        public void DrawText(string text, LuckyFont lf, float x, float y, GdiScence scene)
        {
            lock (lockGdi)
            {
                using (Font font = ToFont(lf))
                using (Brush brush = new SolidBrush(lf.Color))
                {
                    cache.DrawString(text, font, brush, x, y);
                }
            }
        }

        public void DrawRectangle(Color color, Rectangle rect, bool isFill, GdiScence scene)
        {
            if (isFill)
            {
                // The filled case goes through FillRectangle, which takes the lock itself.
                FillRectangle(color, rect.ToF(), scene);
                return;
            }
            lock (lockGdi)
            {
                using (Pen pen = new Pen(color))
                {
                    cache.DrawRectangle(pen, rect);
                }
            }
        }

        public void FillRectangle(Color color, RectangleF rect, GdiScence scene)
        {
            lock (lockGdi)
            {
                using (Brush brush = new SolidBrush(color))
                {
                    cache.FillRectangle(brush, rect);
                }
            }
        }

        /// <summary>
        /// 奖品图片为程序目录下的文件,按比例缩放到rect中;文件不存在时不绘制
        /// </summary>
        public void DrawLuckyItemImage(LuckyItem li, Rectangle rect, GdiScence scene)
        {
            string path = System.IO.Path.Combine(Application.StartupPath, li.Image.Name);
            lock (lockGdi)
            {
                // The picture is loaded once and kept on the item. Schema.clear_resource disposes
                // it and sets it to null, after which this method reads the file again.
                if (li.Image.picture == null)
                {
                    if (!System.IO.File.Exists(path))
                    {
                        return;
                    }
                    li.Image.picture = System.Drawing.Image.FromFile(path);
                }
                System.Drawing.Image picture = li.Image.picture;
                // One scale is used for both sides to keep the aspect ratio. A 400x400 picture in
                // a 200x100 rectangle gets min(0.5, 0.25) = 0.25 and is drawn 100x100 at the
                // rectangle's top-left corner, not centred.
                float scale = System.Math.Min(rect.Width * 1.0F / picture.Width, rect.Height * 1.0F / picture.Height);
                cache.DrawImage(picture, rect.Left, rect.Top, picture.Width * scale, picture.Height * scale);
            }
        }
    }
}
