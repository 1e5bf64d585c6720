/*
 * Keeps one off-screen bitmap for the window. Render resizes it when needed, points
 * Controller.cache at a Graphics on it, and draws the current schema and the new-result scene;
 * Paint then copies the bitmap to the window. Both hold Controller.lockGdi, so Paint never copies
 * a bitmap that Render is replacing or drawing on.
 */
using System.Drawing;
using System.Drawing.Text;

namespace Obremex.LuckyDraw.UI
{
    /// <summary>
    /// 管理窗口显示的画布:界面线程的定时器每次把方案和结果绘制到画布上,窗口再显示画布
    /// </summary>
    public class Manager
    {
        public static Manager Instance = new Manager();

        public Controller Controller = new Controller();

        /// <summary>
        /// 设计模式下显示各区域的边框
        /// </summary>
        public bool IsDesignMode = false;

        private Bitmap canvas = new Bitmap(1, 1);
        private Size canvasSize = new Size(1, 1);

        /// <summary>
        /// 摇号线程只用到画布的大小,所以交给它的是画布大小的副本,不是画布本身
        /// </summary>
        public Size GetCanvasCopy()
        {
            // Size is a struct, so callers get a value copy that later resizes do not change.
            return canvasSize;
        }

        public void Render(Size size)
        {
            lock (Controller.lockGdi)
            {
                // A zero or negative size, as from a minimized window, keeps the previous bitmap
                // and canvasSize, so layout goes on using the old dimensions.
                if (canvas.Size != size && size.Width > 0 && size.Height > 0)
                {
                    canvas.Dispose();
                    canvas = new Bitmap(size.Width, size.Height);
                    canvasSize = size;
                }
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    Controller.cache = g;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.Clear(Color.FromArgb(160, 20, 20));
                    Schema.Schema schema = SchemaManager.Instance.CurrentSchema;
                    if (schema != null)
                    {
                        schema.CountLayout(canvasSize.Width, canvasSize.Height);
                        schema.Draw(canvasSize.Width, canvasSize.Height);
                        SchemaManager.Instance.NewResultScene.Draw(canvasSize.Width, canvasSize.Height);
                    }
                }
            }
        }

        public void Paint(Graphics g, int x, int y)
        {
            lock (Controller.lockGdi)
            {
                g.DrawImageUnscaled(canvas, x, y);
            }
        }
    }
}
