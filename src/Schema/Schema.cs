/*
 * Holds one draw setup that is read from an XML file and written back to it. LoadFromXml builds
 * each part from child elements and falls back to defaults where elements or attributes are
 * missing. Save writes the same layout back to the same path. BeginLucky, prepare_goals and
 * ResetResult reset the prize items, pre-generate winners and rebuild the result list in
 * SchemaManager from stored goals. On every frame Manager.Render calls CountLayout and then Draw,
 * and both use the layout rectangles of the titles, picture area and scroll area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Obremex.CommonLib.IO;
using Obremex.LuckyDraw.Enumeration;
using Obremex.LuckyDraw.UI.drawer;

namespace Obremex.LuckyDraw.Schema
{
    /// <summary>
    /// 抽奖方案:标题、奖项、名单表格和结果区的设置,保存在TempConfig下的xml文件中
    /// </summary>
    public class Schema
    {
        private string path;
        /// <summary>
        /// Horizontal scroll offset of the subtitle in pixels. Draw advances it on each call while
        /// the subtitle scrolls.
        /// </summary>
        private int subTitleScroll = 0;

        public string Name { get; set; }
        public string Number { get; set; }
        public LuckyTitle Title { get; set; }
        public LuckyTitle SubTitle { get; set; }
        public LuckyTitle LuckyItemTitle { get; set; }
        public LuckyTitle ScrollArea { get; set; }
        public ColumnHeaders ColumnHeaders { get; set; }
        public Description Description { get; set; }
        public BGEffect BGEffect { get; set; }
        public LuckyImage GoalMusic { get; set; }
        public LuckyResultArea ResultArea { get; set; }
        public List<LuckyItem> LuckyItems { get; set; }

        /// <summary>
        /// 奖项数量的单位
        /// </summary>
        public string LuckyItemUnit { get; set; }
        public LuckyItem CurrentLuckyItem { get; set; }

        /// <summary>
        /// 显示的扩展列数
        /// </summary>
        public int ColumnHeaderCount
        {
            get { return ColumnHeaders.ExtendColumns.Count(c => c.IsShow); }
        }

        public int GetTotalExtendColumnsWidth()
        {
            // Adds only the widths of shown columns. For example, shown widths 80 and 120 plus a
            // hidden 60 give 200.
            return ColumnHeaders.ExtendColumns.Where(c => c.IsShow).Sum(c => c.Width);
        }

        /// <summary>
        /// 文件不存在或者不是方案文件时返回null
        /// </summary>
        public static Schema LoadFromXml(string path)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                XmlNode root = document.DocumentElement;
                // A well-formed file with a different root element gives null without a log entry.
                // Load errors, by contrast, are logged in the catch.
                if (root.Name != "Schema")
                {
                    return null;
                }
                Schema schema = new Schema();
                schema.path = path;
                schema.LuckyItemUnit = Xml.ReadStringAttributeValue(root, "LuckyItemUnit", "");
                schema.Title = LuckyTitle.LoadFromXml(root, "Title");
                schema.SubTitle = LuckyTitle.LoadFromXml(root, "SubTitle");
                schema.LuckyItemTitle = LuckyTitle.LoadFromXml(root, "LuckyItemTitle");
                schema.ScrollArea = LuckyTitle.LoadFromXml(root, "ScrollArea");
                schema.ColumnHeaders = ColumnHeaders.LoadFromXml(root, "ColumnHeaders");
                schema.Description = new Description() { Image = LuckyImage.LoadFromXml(root, "Description") };
                // A missing BGEffect element is replaced by a new element that is not attached to
                // the document. Both reads then fall back to their defaults: no alpha mask, and
                // black at alpha 128.
                XmlNode node = root.SelectSingleNode("BGEffect") ?? document.CreateElement("BGEffect");
                schema.BGEffect = new BGEffect()
                {
                    IsShowBGAlpha = Xml.ReadBoolAttributeValue(node, "IsShowBGAlpha", false),
                    BGColor = Color.FromArgb(Xml.ReadIntAttributeValue(node, "BGColor", Color.FromArgb(128, Color.Black).ToArgb()))
                };
                schema.GoalMusic = LuckyImage.LoadFromXml(root, "GoalMusic");
                schema.ResultArea = LuckyResultArea.LoadFromXml(root, "ResultArea");
                schema.LuckyItems = new List<LuckyItem>();
                foreach (XmlNode itemNode in root.SelectNodes("LuckyItems/LuckyItem"))
                {
                    schema.LuckyItems.Add(LuckyItem.LoadFromXml(itemNode));
                }
                return schema;
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing file or malformed XML, is logged and turned
                // into null, so callers test for null instead of catching.
                Obremex.CommonLib.App.Log.OutputException(ex);
                return null;
            }
        }

        /// <summary>
        /// 保存到加载时的文件
        /// </summary>
        public void Save()
        {
            // Builds a fresh document from the properties. Root attributes other than
            // LuckyItemUnit, and any child elements not written below, are dropped from the file.
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlNode root = document.CreateElement("Schema");
            document.AppendChild(root);
            Xml.WriteStringAttributeValue(document, root, "LuckyItemUnit", LuckyItemUnit);
            root.AppendChild(Title.SaveToXml(document, "Title"));
            root.AppendChild(SubTitle.SaveToXml(document, "SubTitle"));
            root.AppendChild(LuckyItemTitle.SaveToXml(document, "LuckyItemTitle"));
            root.AppendChild(ScrollArea.SaveToXml(document, "ScrollArea"));
            root.AppendChild(ColumnHeaders.SaveToXml(document, "ColumnHeaders"));
            root.AppendChild(Description.Image.SaveToXml(document, "Description"));
            XmlNode node = document.CreateElement("BGEffect");
            Xml.WriteBoolAttributeValue(document, node, "IsShowBGAlpha", BGEffect.IsShowBGAlpha);
            Xml.WriteIntAttributeValue(document, node, "BGColor", BGEffect.BGColor.ToArgb());
            root.AppendChild(node);
            root.AppendChild(GoalMusic.SaveToXml(document, "GoalMusic"));
            root.AppendChild(ResultArea.SaveToXml(document, "ResultArea"));
            // Items are written under LuckyItems as LuckyItem elements. This is the same path
            // LoadFromXml selects, and the list order is kept.
            XmlNode items = document.CreateElement("LuckyItems");
            foreach (LuckyItem li in LuckyItems)
            {
                items.AppendChild(li.SaveToXml(document, "LuckyItem"));
            }
            root.AppendChild(items);
            document.Save(path);
        }

        /// <summary>
        /// 开始抽奖:cache为null时是新的抽奖,清空已经保存的中奖记录;否则恢复缓存中的结果
        /// </summary>
        public bool BeginLucky(Cache cache)
        {
            // Clears the shown item and resets every prize item before either branch, so a resumed
            // draw also starts from reset items.
            CurrentLuckyItem = null;
            foreach (LuckyItem li in LuckyItems)
            {
                li.Reset();
            }
            if (cache == null)
            {
                // A new draw calls BLL.Goal.clear and returns its result, so false here means that
                // call failed.
                return BLL.Goal.clear();
            }
            SchemaManager.Instance.Results = cache.Results;
            return true;
        }

        /// <summary>
        /// 为所有还有名额的奖项预生成中奖名单,全部成功时返回true
        /// </summary>
        public bool prepare_goals()
        {
            bool rtn = true;
            foreach (LuckyItem li in LuckyItems)
            {
                // Generation runs only for items with places left. LuckyCount 10, DidCount 3 and
                // PrepareCount 5 leave 2 places, so it runs; with PrepareCount 7 it is skipped.
                // Because of the short-circuit, pre_generate_goal_names is not called for full
                // items. A failure does not stop the loop, so every item with places left is
                // tried.
                if (li.LuckyCount > li.DidCount + li.PrepareCount && !li.pre_generate_goal_names())
                {
                    rtn = false;
                }
            }
            return rtn;
        }

        /// <summary>
        /// 按已经保存的中奖记录重建结果
        /// </summary>
        public void ResetResult(bool isShowResult)
        {
            List<LuckyResult> results = new List<LuckyResult>();
            foreach (LuckyItem li in LuckyItems)
            {
                // Replaces each item's Luckys with its stored goals in Luckyed status.
                li.Luckys = BLL.Goal.query(li.Number, Model.Goal.get_list_status(GoalStatus.Luckyed), -1);
                // Items without winners add no entry, so the list can be shorter than LuckyItems,
                // or empty.
                if (li.Luckys.Count > 0)
                {
                    LuckyResult result = new LuckyResult() { LuckyItem = li };
                    result.AddLuckyNames(li.Luckys);
                    results.Add(result);
                }
            }
            SchemaManager.Instance.Results = results;
            SchemaManager.Instance.IsShowResult = isShowResult;
        }

        /// <summary>
        /// 布局:标题、副标题、奖项标题、奖品图片和滚动区自上而下排列
        /// </summary>
        public void CountLayout(int width, int height)
        {
            // Layout runs top-down from a running top that starts 10 pixels down. Each of the two
            // titles adds a 10-pixel gap below its row.
            int top = 10;
            foreach (LuckyTitle title in new LuckyTitle[] { Title, SubTitle })
            {
                // A hidden title measures as Size.Empty and takes no height, so only its 10-pixel
                // gap remains.
                Size size = title.Layout.IsShow ? Global.UIController.MeasureString(title.Font, title.Caption) : Size.Empty;
                // Centres the title with integer division. Width 800 and a caption 300 wide give x
                // = 250; a caption wider than the canvas gives a negative x.
                title.Layout.RectAuto = new Rectangle((width - size.Width) / 2, top, size.Width, size.Height);
                title.Layout.RectOccupy = new Rectangle(0, title.Layout.RectOwn.Top, width, size.Height);
                top = title.Layout.RectOccupy.Bottom + 10;
            }
            LuckyItemTitle.Layout.RectAuto = new Rectangle(0, top, width, 0);
            // Leaves room below the item title for one line in the scroll font, measured with a
            // sample character, plus 20 pixels. The picture and scroll area start there.
            top = LuckyItemTitle.Layout.RectOwn.Bottom + Global.UIController.MeasureString(ScrollArea.Font, "奖").Height + 20;

            // The picture column is a quarter of the width, but only when the current item names
            // an image; width 800 gives 200. Otherwise it is 0, and the picture rectangle has no
            // width.
            int picture_width = (CurrentLuckyItem != null && !string.IsNullOrEmpty(CurrentLuckyItem.Image.Name)) ? width / 4 : 0;
            Description.Image.Layout.RectAuto = new Rectangle(20, top, picture_width, height - top - 20);
            // With a 200-wide picture and width 800, the scroll area starts at x 220 and is 560
            // wide, keeping 20-pixel side margins. Both areas end 20 pixels above the bottom.
            ScrollArea.Layout.RectAuto = new Rectangle(picture_width + 20, top, width - picture_width - 40, height - top - 20);
            ScrollArea.Layout.RectOccupy = ScrollArea.Layout.RectOwn;

            if (CurrentLuckyItem != null)
            {
                CurrentLuckyItem.CountLayout(width, height);
            }
        }

        /// <summary>
        /// 绘制抽奖画面
        /// </summary>
        public void Draw(int width, int height)
        {
            if (Title.Layout.IsShow)
            {
                Global.UIController.DrawText(Title.Caption, Title.Font, Title.Layout.RectOwn.X, Title.Layout.RectOwn.Y, GdiScence.Cache);
            }
            if (SubTitle.Layout.IsShow)
            {
                Rectangle rect = SubTitle.Layout.RectOwn;
                if (SubTitle.IsScroll)
                {
                    //从右向左移动,移出左边后重新从右边进入
                    subTitleScroll = (subTitleScroll + 3) % (width + rect.Width);
                    // The offset grows 3 pixels per call and wraps at width plus text width, so
                    // the text fully leaves the left edge before coming back. For width 800 and
                    // text 200 wide, the offset runs 0 to 999 and x runs from 800 down to -199.
                    rect.X = width - subTitleScroll;
                }
                Global.UIController.DrawText(SubTitle.Caption, SubTitle.Font, rect.X, rect.Y, GdiScence.Cache);
            }
            if (CurrentLuckyItem != null && CurrentLuckyItem.IsShowLIUI)
            {
                CurrentLuckyItem.Draw(width, height);
            }
        }

        /// <summary>
        /// 释放已经加载的奖品图片
        /// </summary>
        public void clear_resource()
        {
            foreach (LuckyItem li in LuckyItems)
            {
                // Disposes only pictures the controller has already loaded. Setting the field to
                // null makes the next draw read the file again.
                if (li.Image.picture != null)
                {
                    li.Image.picture.Dispose();
                    li.Image.picture = null;
                }
            }
        }
    }

    /// <summary>
    /// 名单表格:表头和十个扩展列
    /// </summary>
    public class ColumnHeaders
    {
        public int ColSpace { get; set; }
        public int RowSpace { get; set; }
        public int RowHeight { get; set; }
        public bool IsShowHeader { get; set; }
        public LuckyFont Font { get; set; }
        public List<ExtendColumn> ExtendColumns { get; set; }

        public static ColumnHeaders LoadFromXml(XmlNode parentNode, string name)
        {
            // A missing element is replaced by a new detached one, so every setting takes its
            // default: spacing 5, row height 50 and the header shown.
            XmlNode node = parentNode.SelectSingleNode(name) ?? parentNode.OwnerDocument.CreateElement(name);
            ColumnHeaders headers = new ColumnHeaders();
            headers.ColSpace = Xml.ReadIntAttributeValue(node, "ColSpace", 5);
            headers.RowSpace = Xml.ReadIntAttributeValue(node, "RowSpace", 5);
            headers.RowHeight = Xml.ReadIntAttributeValue(node, "RowHeight", 50);
            headers.IsShowHeader = Xml.ReadBoolAttributeValue(node, "IsShowHeader", true);
            headers.Font = LuckyFont.LoadFromXml(node, "Font");
            headers.ExtendColumns = new List<ExtendColumn>();
            XmlNodeList columns = node.SelectNodes("Column");
            // Always builds exactly ten columns. The first ten Column elements are used and any
            // extra ones are ignored. Missing columns come from empty elements, which give
            // defaults, and each column receives its 1-based position.
            for (int i = 0; i < 10; i++)
            {
                headers.ExtendColumns.Add(ExtendColumn.LoadFromXml(i < columns.Count ? columns[i] : node.OwnerDocument.CreateElement("Column"), i + 1));
            }
            return headers;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteIntAttributeValue(document, node, "ColSpace", ColSpace);
            Xml.WriteIntAttributeValue(document, node, "RowSpace", RowSpace);
            Xml.WriteIntAttributeValue(document, node, "RowHeight", RowHeight);
            Xml.WriteBoolAttributeValue(document, node, "IsShowHeader", IsShowHeader);
            node.AppendChild(Font.SaveToXml(document, "Font"));
            // Writes every column in the list, hidden ones included, so their order is kept when
            // the file is loaded again.
            foreach (ExtendColumn column in ExtendColumns)
            {
                node.AppendChild(column.SaveToXml(document, "Column"));
            }
            return node;
        }
    }

    /// <summary>
    /// 奖品图片的显示区域
    /// </summary>
    public class Description
    {
        public LuckyImage Image { get; set; }
    }

    /// <summary>
    /// 名单单元格的背景蒙板
    /// </summary>
    public class BGEffect
    {
        public bool IsShowBGAlpha { get; set; }
        public Color BGColor { get; set; }
    }
}
