/*
 * Draws the stored results onto the cache scene when SchemaManager's show-result switch is on. It
 * lays down an optional dimming fill, then, for each result, the item's image, caption and winner
 * texts, stacked top to bottom from the result area's offsets. Each winner's text is the visible
 * extend columns joined by spaces.
 */
using System.Drawing;
using System.Linq;
using Obremex.CommonLib.UI.drawer;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.UI.drawer;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 结果画面:按LuckyResultArea的设置,在抽奖画面上逐个奖项显示中奖名单
    /// </summary>
    public class NewResultScene
    {
        public void Draw(int width, int height)
        {
            if (!SchemaManager.Instance.IsShowResult)
            {
                return;
            }
            Schema.Schema schema = SchemaManager.Instance.CurrentSchema;
            LuckyResultArea ra = schema.ResultArea;
            if (ra.IsShowAlpha)
            {
                Global.UIController.FillRectangle(BaseController.HalfTransparent, new RectangleF(0, 0, width, height), GdiScence.Cache);
            }
            // A fixed 20-pixel margin plus the area offsets; the same left margin is kept on the
            // right when wrapping.
            int left = 20 + ra.Layout.XOffset;
            int y = 20 + ra.Layout.YOffset;
            foreach (LuckyResult lr in SchemaManager.Instance.Results)
            {
                if (!string.IsNullOrEmpty(lr.LuckyItem.Image.Name))
                {
                    Global.UIController.DrawLuckyItemImage(lr.LuckyItem, new Rectangle(left, y, width - 2 * left, ra.PictureHeight), GdiScence.Cache);
                    y += ra.PictureHeight + ra.SpaceName;
                }
                if (ra.IsShowCaption)
                {
                    Global.UIController.DrawText(lr.LuckyItem.Title.Caption, ra.CaptionFont, left, y, GdiScence.Cache);
                    y += Global.UIController.MeasureString(ra.CaptionFont, lr.LuckyItem.Title.Caption).Height + ra.SpaceCaptionName;
                }
                //名字从左到右排列,排满一行后换行
                int x = left;
                int line_height = 0;
                foreach (Goal goal in lr.LuckyMans)
                {
                    string text = string.Join(" ", schema.ColumnHeaders.ExtendColumns.Where(c => c.IsShow).Select(c => c.getGoalText(goal)));
                    Size size = Global.UIController.MeasureString(ra.NameFont, text);
                    // A line wraps only when something is already on it, so a name wider than the
                    // line still gets a row of its own. For example, with width 800, left 20,
                    // names 300 wide and SpaceName 10, the first two start at x 20 and 330; the
                    // third would end at 940, past 780, so it moves down.
                    if (x > left && x + size.Width > width - left)
                    {
                        x = left;
                        y += line_height + ra.SpaceName;
                    }
                    Global.UIController.DrawText(text, ra.NameFont, x, y, GdiScence.Cache);
                    x += size.Width + ra.SpaceName;
                    // The row height is the last name's height, not the tallest one's.
                    line_height = size.Height;
                }
                y += line_height + ra.SpaceCaptionName;
            }
        }
    }
}
