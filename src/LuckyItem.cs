/*
 * Models one prize entry of a draw and runs its life cycle: settings read from and written to XML,
 * counts queried from the goal store, pre-generation of winners, the per-tick scroll or stop step,
 * and drawing onto the cached scene. The expected order is pre_generate_goal_names, which stores
 * Prepare-status goals and verifies them, and pre_generate_show_names, which fills the scroll
 * cache. Repeated generateNames calls follow: while running they fill ShowGoals with random cache
 * picks, and once stopped, with no buffer steps left and IsGenerateResult set, they show the
 * stored Prepare goals and queue a result for saving. ShowGoals is shared with drawing code under
 * lockShowGoals, and transferGoal is shared under lockTransfer. Counts such as DidCount and
 * CancelCount call the store on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obremex.LuckyDraw.Model;
using System.Drawing;
using System.Windows.Forms;
using Obremex.LuckyDraw.UI;
using Obremex.LuckyDraw.Const;
using System.Threading;
using Obremex.CommonLib.UI.drawer;
using Obremex.LuckyDraw.UI.drawer;
using Obremex.LuckyDraw.Enumeration;
using Obremex.CommonLib.App;
using Obremex.CommonLib.UI;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Helper;
using Obremex.CommonLib.IO;
using System.Xml;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 奖品
    /// </summary>
    public class LuckyItem:DragObject
    {
        #region 成员变量...

        /// <summary>
        /// Column count used when none is given; LoadFromXml falls back to it when ColumnCount
        /// reads as 0.
        /// </summary>
        private int default_ColumnCount = 1;

        private int default_ColumnWidth = 200;//表格列的宽度
        private int default_RowHeight = 50;//表格行的高度

        /// <summary>
        /// 临时开奖-是否显示结果
        /// </summary>
        public bool IsTemp = false;
        /// <summary>
        /// Winners that transferNames turns into goals, one goal per entry; clear_pre_names empties
        /// it.
        /// </summary>
        protected List<Number> preGoalNames = new List<Number>();


        #region...条目标题
        /// <summary>
        /// Text built by CountTitleLayout and drawn by DrawTitle: caption, prize name, total count
        /// with unit and, when enabled, the group range, joined with no separators.
        /// </summary>
        private string ShowTitle = "";
        #endregion

        #region...每步抽取的记录条数
        /// <summary>
        /// Cache behind CurLuckyCount. A value of 0 makes the getter recompute it, and
        /// CountCurLuckyCount overwrites it.
        /// </summary>
        public int _CurLuckyCount = 0;
        #endregion

        #region...改变了标题配置的抽奖人,抽奖姓名等,需要重新引用数据
        public bool IsNeedUpdate = false;
        #endregion

        /// <summary>
        /// Goals currently on screen. generateNames replaces them on each tick, and ShowScroll and
        /// GetShowNames read them; writes and copies are guarded by lockShowGoals.
        /// </summary>
        private List<Goal> ShowGoals = new List<Goal>();

        private object lockShowGoals = new object();//对ShowGoals加锁.

        #region...用于临时保存转换成goal结果,为了向会场传递数据...
        /// <summary>
        /// Guards transferGoal, which transferNames refills with the latest winners so another
        /// display thread can read a consistent list.
        /// </summary>
        public object lockTransfer = new object();
        public List<Goal> transferGoal = new List<Goal>();
        #endregion

        private int max_cache_count = 10000;//中中前先从该列表中挑选,用于滚动屏滚动显示用,
        /// <summary>
        /// Random pool of names for the scroll animation, filled by pre_generate_show_names and
        /// sampled by query_from_caches_for_scroll. Sampling works on a copy, so each tick draws
        /// from the same full pool until it is cleared or refilled.
        /// </summary>
        private List<Number> prepare_show_names = new List<Number> ();
        #endregion

        /// <summary>
        /// Sets defaults: one column, row spacing 5, no repeat winners, an empty winner list, a
        /// fresh title and status None. Quotas stays null until assigned.
        /// </summary>
        public LuckyItem()
        {
            Image = new LuckyImage();
            ColumnCount = default_ColumnCount;
            RowSpace = 5;
            IsAllowRepeatGoal = false;
            Luckys = new List<Goal>();
            Title = new LuckyTitle ();
            Status = LuckyRunStatus.None;
        }

        #region *标题*

        LuckyTitle title;

        /// <summary>
        /// 奖项名称 
        /// </summary>
        public LuckyTitle Title
        {
            get { return title; }
            set { title = value; }
        }

        string prizeName = "";

        /// <summary>
        /// Shown in the title line and saved as the craftName attribute.
        /// </summary>
        public string PrizeName
        {
            get { return prizeName; }
            set { prizeName = value; }
        }

        private int luckyCount = 0;

        /// <summary>
        /// 抽取数量 
        /// </summary>
        public int LuckyCount
        {
            // Total number of winners this item should produce; IsOver, the remaining count in
            // pre-generation and the title text all derive from it.
            get { return luckyCount; }
            set { luckyCount = value; }
        }

        LuckyImage image;

        /// <summary>
        /// 图片
        /// </summary>
        public LuckyImage Image
        {
            get { return image; }
            set { image = value; }
        }

        #endregion

        /// <summary>
        /// 设置抽奖总数后每次抽取及显示数量,抽取只显示一组时为1
        /// </summary>
        public int GroupCount
        {
            get 
            {
                // Fixed at 1, so every branch in this class that tests GroupCount > 1 is skipped
                // and the whole LuckyCount is drawn in one step.
                return 1;
            }
        }

        /// <summary>
        /// 滚动显示条目名称的视图类型
        /// </summary>
        public LIShowType LIShowType
        {
            get;
            set;
        }

        /// <summary>
        /// 是否在视图中显示该奖项
        /// </summary>
        public bool IsShowLIUI
        {
            get;
            set;
        }

        /// <summary>
        /// 中奖名单按抽取顺序排列,不再打乱
        /// </summary>
        public bool IsGoalByOrderInWhiteNames
        {
            get;
            set;
        }

        /// <summary>
        /// 滚动显示设置
        /// </summary>
        public bool IsScrollOnlyInWhiteNames
        {
            get;
            set;
        }

        private List<LuckyQuota> quotas;

        /// <summary>
        /// 配额
        /// </summary>
        public List<LuckyQuota> Quotas
        {
            get { return quotas; }
            set { quotas = value; }
        }

        /// <summary>
        /// 获取指定分组的配额
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public LuckyQuota GetQuota(string groupName)
        {
            // A null Quotas list and an unmatched name both give null. If group names repeat, the
            // first quota whose GroupName equals groupName exactly is returned.
            if (Quotas == null)
            {
                return null;
            }
            foreach (LuckyQuota q in Quotas)
            {
                if (q.GroupName == (groupName)) {
                    return q;
                }
            }
            return null;
        }

        /// <summary>
        /// 配额设置已经被使用
        /// </summary>
        public bool QuotaIsUsed {
            get {
                // True only if at least one quota has a positive count; quotas that are all 0
                // leave the item drawing from the whole pool.
                if (Quotas == null) {
                    return false;
                }
                if (Quotas.Count == 0) {
                    return false;
                }
                foreach (LuckyQuota q in Quotas) {

                    if (q.Count > 0) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 获取指定分组的配额数
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public int GetQuotaCount(string groupName)
        {
            // Returns 0 for a missing quota, so callers cannot tell a missing group from a zero
            // quota.
            LuckyQuota quota = GetQuota (groupName);
            if (quota == null)
            {
                return 0;
            }
            return quota.Count;
        }

        /// <summary>
        /// 属于奖项的批次中的最后一次批次ID
        /// </summary>
        public int BatchId {
            get {
                // Queried from the store on each read. Stored winners are stamped with this value
                // plus one, while scroll placeholders keep the current value.
                return BLL.Goal.get_last_batch(Number);
            }
        }

        List<Goal> luckys;

        /// <summary>
        /// 已经抽取的记录
        /// </summary>
        public List<Goal> Luckys
        {
            get { return luckys; }
            set { luckys = value; }
        }

        /// <summary>
        /// 当前奖项是否已经抽奖完毕
        /// </summary>
        public bool IsOver { get { return LuckyCount <= BLL.Goal.get_last_index (Number); } }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Returns the item to its idle state and drops the in-memory winner list. Goals
            // already stored are untouched, so DidCount and IsOver still reflect them.
            Status = LuckyRunStatus.None;
            IsGenerateResult = false;
            IsAppendMode = false;
            Luckys.Clear();
        }

        LuckyRunStatus status;

        /// <summary>
        /// 奖项状态
        /// </summary>
        public LuckyRunStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        bool isGenerateResult = false;

        /// <summary>
        /// 产生抽奖结果
        /// </summary>
        public bool IsGenerateResult
        {
            get { return isGenerateResult; }
            set { isGenerateResult = value; }
        }

        /// <summary>
        /// Buffer ticks still to run after Stop. generateNames sleeps and decrements it on each
        /// call, and a result is produced only once it reaches 0.
        /// </summary>
        int stopStepCount = 0;
        /// <summary>
        /// 停止前的缓冲步数
        /// </summary>
        public int StopStepCount
        {
            get { return stopStepCount; }
            set { stopStepCount = value; }
        }

        /// <summary>
        /// 配额编号
        /// </summary>
        public string Number
        {
            // The item's key in the goal store is the title caption, so goals stored under an
            // earlier caption are no longer counted after a rename.
            get { return Title.Caption; }
        }

        /// <summary>
        /// 标题布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void CountLayout(int scrWidth, int scrHeight)
        {
            // Only the title needs layout here; the scroll area and the image take their
            // rectangles from the schema.
            CountTitleLayout(scrWidth, scrHeight);
        }

        /// <summary>
        /// 布局-标题
        /// </summary>
        /// <param name="scrWidth">滚动区域宽度</param>
        /// <param name="scrHeight">滚动区域高度</param>
        public void CountTitleLayout(int scrWidth, int scrHeight)
        {
            // When the schema hides the item title, nothing is recomputed and
            // Title.Layout.RectAuto keeps its previous value.
            if (Global.CurSchema.LuckyItemTitle.Layout.IsShow == false)
            {
                return;
            }

            int space = Math.Max(Global.CurSchema.SubTitle.Layout.RectOccupy.Bottom, Global.CurSchema.Title.Layout.RectOccupy.Bottom);

            string group_str = "";
            if (GroupCount > 1)
            {
                // Group range such as (3/10); it stays empty while GroupCount is 1.
                group_str = string.Format("({0}/{1})", DidCount, LuckyCount);
            }

            bool isShowTotalCount = Global.CurSchema.LuckyItemTitle.IsShowTotalCount;
            // Default unit, replaced by the schema's LuckyItemUnit when that is non-empty. For
            // example, LuckyCount 10 gives 10 followed by the unit.
            string total_count_unit = "人";

            if (!string.IsNullOrEmpty(SchemaManager.Instance.CurrentSchema.LuckyItemUnit))
            {
                total_count_unit = SchemaManager.Instance.CurrentSchema.LuckyItemUnit;

            }
            string total_count_str = LuckyCount.ToString() + total_count_unit;
            if (isShowTotalCount == false)
            {
                total_count_str = "";
            }

            string title = Title.Caption;
            if (Global.CurSchema.LuckyItemTitle.IsShowGroupName)
            {
                if (GroupCount > 1)
                {
                    title += string.Format("({0}组)", (int)(DidCount / (LuckyCount / GroupCount)) + 1);
                }
            }

            // Widths are measured with the scroll area font, the same font DrawTitle uses, so the
            // centred position fits the drawn text.
            SizeF sz1 = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, title);
            SizeF sz2 = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, PrizeName);
            SizeF sz3 = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, total_count_str);
            SizeF sz4 = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, group_str);

            int cell_space = 10;
            // The centring width uses caption, prize and total with 10-pixel gaps. For example,
            // widths 200, 100 and 60 give 380, so on a 1000-pixel area the title starts at 500 -
            // 190 = 310.
            float total_width = sz1.Width + cell_space + sz2.Width + cell_space + sz3.Width;

            float x = scrWidth / 2 - total_width / 2.0F;

            // ShowTitle joins the parts with no spacing; only its measured size sets the
            // rectangle's width and height.
            ShowTitle = "";
            ShowTitle += title;
            x += cell_space + sz1.Width;

            ShowTitle += PrizeName;
            x += cell_space + sz2.Width;

            ShowTitle += total_count_str;
            if (Global.CurSchema.LuckyItemTitle.IsShowRangeIndex)
            {
                x += cell_space + sz3.Width;
                ShowTitle += group_str;
            }

            SizeF saz = Global.UIController.MeasureString(Global.CurSchema.ScrollArea.Font, ShowTitle);

            int xx = (int)(scrWidth / 2 - total_width / 2.0F);
            // The vertical position comes from the bottom of the schema's item-title rectangle
            // plus YOffset, and the horizontal position from the centring above plus XOffset.
            int yy = Global.CurSchema.LuckyItemTitle.Layout.RectAuto.Bottom;
            Title.Layout.RectAuto = new Rectangle(xx + Global.CurSchema.LuckyItemTitle.Layout.XOffset, yy + Global.CurSchema.LuckyItemTitle.Layout.YOffset, (int)saz.Width, (int)saz.Height);
        }

        /// <summary>
        /// Draws into the cached scene. In design mode, the occupied rectangle's outline and, while
        /// dragging, the guide lines are drawn first, so the text stays on top.
        /// </summary>
        private void DrawTitle(float width,float height)
        {
            if (UI.Manager.Instance.IsDesignMode)
            {
                UI.Manager.Instance.Controller.DrawRectangle(ColorDefine.Rectangle, Title.Layout.RectOccupy, false, GdiScence.Cache);
                if (Title.Layout.IsDraging)
                {
                    Title.Layout.DrawDragLines();
                }
            }
            //绘制条目标题
            UI.Manager.Instance.Controller.DrawText(ShowTitle, Global.CurSchema.ScrollArea.Font,
                Title.Layout.RectOwn.Left, Title.Layout.RectOwn.Y,GdiScence.Cache);
        }

        /// <summary>
        /// 绘制奖项:标题、奖品图片和滚动名单
        /// </summary>
        public void Draw(float width, float height)
        {
            // Title and image are drawn before the scroll cells, so the cells' background fill
            // lands above them wherever they overlap.
            DrawTitle(width, height);
            ShowLuckyItemPicture(width, height);
            ShowScroll();
        }

        private void ShowLuckyItemPicture(float width,float height)
        {
            // Items without an image name draw nothing; the image rectangle comes from the schema
            // description, not from this item.
            if (string.IsNullOrEmpty(Image.Name))
            {
                return;
            }

            UI.Manager.Instance.Controller.DrawLuckyItemImage(this, Global.CurSchema.Description.Image.Layout.RectOwn, GdiScence.Cache);
        }

        /// <summary>
        /// 一组的数量
        /// </summary>
        public int PerGroupCount
        {
            get
            {
                // Ceiling division. For example, 10 winners in 3 groups gives 3 remainder 1, so 4
                // per group; with GroupCount fixed at 1 the result is just LuckyCount.
                if (GroupCount == 1)
                {
                    return LuckyCount;
                }
                int per = (int)(LuckyCount / GroupCount);
                if (LuckyCount % GroupCount != 0)
                {
                    per+=1;
                }
                return per;
            }
        }

        /// <summary>
        /// 组内剩余
        /// </summary>
        public int PrevLuckyCount
        {
            get
            {
                // With several groups, the last group gets what the full earlier groups leave: 10
                // winners in 3 groups of 4 leave 2 once the item is over.
                if (GroupCount == 1)
                {
                    return LuckyCount;
                }
                if (IsOver)
                {
                    return LuckyCount - (GroupCount - 1) * (PerGroupCount);
                }
                return PerGroupCount;
            }
        }

        /// <summary>
        /// 计算当前抽奖数量(每组)
        /// </summary>
        public void CountCurLuckyCount()
        {
            // The remaining count caps the per-group size. For example, LuckyCount 10, DidCount 8
            // and groups of 4 give 2.
            _CurLuckyCount = 0;
            if (GroupCount == 1)
            {
                _CurLuckyCount = LuckyCount;
                return;
            }

            int remain = LuckyCount - DidCount;
            int per_count = PerGroupCount;

            _CurLuckyCount = per_count > remain ? remain : per_count;
        }

        /// <summary>
        /// 当前奖项每步抽奖以及滚动显示的数量()
        /// </summary>
        public int CurLuckyCount
        {
            get
            {
                // Recomputed only while the cached value is 0, so a nonzero value persists until
                // CountCurLuckyCount is called again.
                if (_CurLuckyCount == 0 && _CurLuckyCount == 0)
                {
                    CountCurLuckyCount();
                }
                return _CurLuckyCount;
            }
        }

        /// <summary>
        /// 当前组
        /// </summary>
        public int CurGroupIndex
        {
            get 
            {
                // Fixed at 1, like GroupCount.
                return 1;
            }
        }

        /// <summary>
        /// 计算能力
        /// </summary>
        /// <param name="show_count">显示数量</param>
        /// <param name="width">总宽度</param>
        /// <param name="height">总高度</param>
        /// <param name="rowCount">行数</param>
        /// <param name="colWidth">列宽</param>
        /// <param name="rowHeight">行高</param>
        public void countParam(int show_count,
            float width,
            float height,
            out int rowCount,
            out float colWidth,
            out float rowHeight)
        {
            // Rows use ceiling division: 7 names in 3 columns give 2 rows plus 1 for the
            // remainder, so 3 rows. Width and height are truncated to whole pixels. ColumnCount
            // must be nonzero, since show_count / ColumnCount is integer division.
            colWidth = (int)(width / ColumnCount);
            rowCount = (show_count / ColumnCount) + ((show_count % ColumnCount == 0) ? 0 : 1);
            //每一行的高度
            rowHeight = ((int)(height / rowCount));
        }

        /// <summary>
        /// 当前显示的奖项列表
        /// </summary>
        /// <returns></returns>
        public List<Goal> GetShowNames()
        {
            // Returns a copy taken under lockShowGoals, so callers can enumerate it while
            // generateNames replaces the shared list.
            List<Goal> ss = new List<Goal>();

            lock (lockShowGoals)
            {
                ss.AddRange(ShowGoals);
            }
            
            return ss;
        }

        /// <summary>
        /// Lays out ShowGoals as a grid. Each of the item's columns is split into the schema's
        /// extended columns by their relative widths, and entries fill each column top to bottom,
        /// so the entry at index col * rows starts column col.
        /// </summary>
        public void ShowScroll()
        {
            float colWidth = 0.0F, rowHeight = 0.0F;

            int cols = ColumnCount;
            // ColSpace pads each cell horizontally and RowSpace pads it vertically; both are
            // doubled around cell contents.
            Size col_space = new Size(Global.CurSchema.ColumnHeaders.ColSpace, Global.CurSchema.ColumnHeaders.RowSpace);

            int show_count = ShowGoals.Count;
            int rows = show_count / cols + (show_count % cols == 0 ? 0 : 1);

            int header_height = Global.CurSchema.ColumnHeaders.RowHeight;

            // Without a header, the full scroll area height is available to rows.
            if (Global.CurSchema.ColumnHeaders.IsShowHeader == false)
            {
                header_height = 0;
            }

            float width = Global.CurSchema.ScrollArea.Layout.RectOccupy.Width;
            float height = Global.CurSchema.ScrollArea.Layout.RectOccupy.Height - header_height;

            float startX = Global.CurSchema.ScrollArea.Layout.RectOccupy.Left;

            float startY = Global.CurSchema.ScrollArea.Layout.RectOccupy.Top + header_height;

            // Overwrites rows with the same value from countParam and yields the column width and
            // row height for the area below the header.
            countParam (ShowGoals.Count, width, height, out rows, out colWidth, out rowHeight);

            if (cols == 0)
            {
                cols = LuckyCount;
            }

            List<Goal> show_names = new List<Goal> () ;
            // Draws from a snapshot so that generateNames can replace ShowGoals mid-frame; the
            // index check in the row loop stops at the snapshot's end.
            lock (lockShowGoals)
            {
                show_names.AddRange(ShowGoals);
            }
            
            LuckyFont header_font = SchemaManager.Instance.CurrentSchema.ColumnHeaders.Font;
            LuckyFont cell_font = SchemaManager.Instance.CurrentSchema.ScrollArea.Font;

            //绘制背景,防止重绘时,遮挡信息

            Color cell_background_color = BaseController.HalfTransparent;
            // Cells and headers get a background fill only when the schema's background alpha
            // effect is on, using that effect's colour instead of the half-transparent default.
            if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha) {
                cell_background_color = Global.CurSchema.BGEffect.BGColor;
            }
            // Sum of the extended column widths; each column's share is its width over this total.
            // For example, widths 100 and 300 in a 400-pixel column give 100 and 300 before the
            // padding is subtracted.
            int total_width = Global.CurSchema.GetTotalExtendColumnsWidth();

            for (int col = 0; col < cols; col++)
            {
                float xx = startX + col * colWidth + col_space.Width;

                // Walks the first ten extended column definitions; hidden ones are skipped and
                // take no width.
                for (int header_index = 0; header_index < 10; ++header_index)
                {
                    // Each extended column restarts at the first entry of this name column, so all
                    // fields of one goal share a row.
                    int index = col * rows;

                    float yy = startY - header_height;

                    ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[header_index];
                    if (!column.IsShow)
                    {
                        continue;
                    }

                    SizeF header_size = D2DTools.MeasureString(header_font, column.Name);

                    float col_width = (column.Width *1.0F / total_width) * colWidth - 2 *col_space.Width;

                    float newX = 0.0F;
                    // Only center alignment adds an offset; any other value draws from the cell's
                    // left edge.
                    if (column.Alignment == "center")
                    {
                        newX = col_width / 2.0F - header_size.Width / 2.0F;
                    }
                    float next_start_x = xx + col_width;
                    yy = startY;

                    if (Global.CurSchema.ColumnHeaders.IsShowHeader)
                    {
                        // Header text is centred vertically in the band above startY.
                        int newY = (int)(startY - (header_height - col_space.Height) / 2 - (int)(header_size.Height / 2.0F));
                        RectangleF head_rect = new RectangleF(xx, startY - header_height,col_width,header_height);
                        if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha)
                        {
                            Manager.Instance.Controller.FillRectangle(cell_background_color, head_rect,GdiScence.Cache);
                        }
                        UI.Manager.Instance.Controller.DrawText(column.Name, header_font, xx + newX, newY, GdiScence.Cache);
                    }


                    //rowHeight是float,不能转换为int,否则滚动显示会偏移
                    float cell_row_height = rowHeight - 2 * col_space.Height;
                    // Rows step by the cell height plus twice RowSpace. With rowHeight 60 and
                    // RowSpace 5, the cell is 50 tall and row 2 starts at startY + 10 + 2 * 60 =
                    // startY + 130.
                    for (int row = 0; row < rows; row++)
                    {

                        if (index > show_names.Count - 1)
                        {
                            break;
                        }
                        // The text for this column comes from the column definition applied to the
                        // goal.
                        Goal item = show_names[index];

                        string text = column.getGoalText(item);


                        SizeF size = D2DTools.MeasureString(cell_font, text);
                        yy = startY + 2 * col_space.Height + row * (cell_row_height + 2 * col_space.Height);

                        if (column.Alignment == "center")
                        {
                            newX = col_width / 2.0F - size.Width / 2.0F;
                        }
                        RectangleF cell_rect = new RectangleF(xx, yy, col_width, cell_row_height);
                        if (SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha)
                        {
                            Manager.Instance.Controller.FillRectangle(cell_background_color, cell_rect, GdiScence.Cache);
                        }
                        // Text is centred vertically in its cell.
                        UI.Manager.Instance.Controller.DrawText(text, cell_font, xx + newX, yy + (cell_row_height )/ 2.0F - size.Height / 2.0F, GdiScence.Cache);

                        index++;
                    }
                    // The next extended column starts after this one's width plus one ColSpace.
                    xx = next_start_x + col_space.Width;
                }
            }
        }

        /// <summary>
        /// Set for redraws that replace cancelled winners. Counts then come from CancelCount, and
        /// new goals are paired one to one with cancelled goals.
        /// </summary>
        public bool IsAppendMode
        {
            get;
            set;
        }

        /// <summary>
        /// 将中奖名单转换为goal
        /// </summary>
        public void transferNames()
        {
            //准备临时开奖信息,以便在会场可以看到先前抽奖的名称了

            DateTime startTime = DateTime.Now;

            // Builds a result from preGoalNames and adds each goal to Luckys. It then queues the
            // result for saving, plays the winning music, publishes the goals to transferGoal and,
            // if enabled, queues a print job.
            LuckyResult result = new LuckyResult();
            result.LuckyItem = this  ;

            // Indices continue after the last stored index. For example, with last index 40, three
            // names get 41, 42 and 43, all in batch BatchId + 1.
            int last_index = BLL.Goal.get_last_index(false );
            int index = 1;

            int batch_id = BatchId;

            List<Goal> goals = new List<Goal>();
            foreach (Number item in preGoalNames)
            {
                Goal goal = new Goal();
                goal.from_number(item);
                goal.Index = last_index + index;
                goal.BatchId = batch_id + 1;
                goal.LuckyItemNumber = Number;
                goal.Time = DateTime.Now;
                goal.Status = GoalStatus.New;
                goals.Add(goal);

                Luckys.Add(goal);

                result.AddLuckyName(goal);

                index += 1;
            }

            //同一组数追加抽奖
            if (IsAppendMode)
            {
                List<Goal> old_goals = BLL.Goal.query(Number, Goal.get_list_status(GoalStatus.Cancel), -1);

                // New goals are paired with cancelled ones only when the counts match; otherwise
                // no append or log entry is written.
                if (old_goals.Count == goals.Count)
                {
                    List<string> des = new List<string>();
                    for (int i = 0; i < goals.Count; ++i)
                    {
                        BLL.Goal.append(goals[i], old_goals[i]);

                        string d = string.Format("{0}【{1}】--->【{2}】", Title.Caption, old_goals[i].ShowNumber, goals[i].ShowNumber);

                        des.Add(d);
                    }
                    BLL.Log.batch_add(LogType.Result, des);
                }
            }

            // The result queue is shared with the task manager, so it is filled under that
            // manager's lock; setting Action afterwards asks the manager to save.
            lock (TaskManager.Instance.lock_list)
            {
                TaskManager.Instance.results.Enqueue(Guid.NewGuid().ToString(), result);
            }
            IsGenerateResult = false;

            TaskManager.Instance.Action = TaskAction.SaveResult;

            // The music file is resolved relative to the application folder and played without
            // waiting.
            string fullFilePath = string.Format(@"{0}\{1}", Application.StartupPath, Global.CurSchema.GoalMusic.Name);
            Mp3Manager.Instance.AsynPlay(fullFilePath, false);

            //防止会场显示线程,将GetShowNames()也影响,数据挂掉
            lock (lockTransfer)
            {
                transferGoal.Clear();
                transferGoal.AddRange(goals);
            }

            // A print job is queued only when the print setting equals ENABLE, keyed by the
            // current tick count.
            if (BLL.Setting.get_setting_value(BLL.Setting.COMMON_PRINT_ENABLE) == Const.ConstDefine.ENABLE)
            {
                PrintEntity item = new PrintEntity();
                item.goals.AddRange(goals);
                item.li = this;
                PrintManager.Instance.caches.Enqueue(DateTime.Now.Ticks.ToString(), item);
            }
        }

        /// <summary>
        /// 产生中奖名单
        /// </summary>
        public void generateNames()
        {

            // Called once per scroll tick. The count is the cancelled total in append mode and the
            // current step size otherwise.
            int count = 0;

            if (IsAppendMode)
            {
                count = CancelCount;
            }
            else
            {
                count = CurLuckyCount;
            }

            //停止前多转几步-->显得看起来比较自然.
            if (StopStepCount > 0)
            {
                // Buffer pacing: with StopStepCount 5, the sleeps go 100, 200, 300, 400 and then
                // 500 ms as it counts down, slowing the scroll before the stop. StopStepCount must
                // start at 6 or below, because 7 gives -100, which Thread.Sleep rejects.
                if (StopStepCount == 1)
                {
                    Thread.Sleep(500);
                }
                else if (StopStepCount > 1)
                {
                    Thread.Sleep((6 - StopStepCount) * 100);
                }

                StopStepCount -= 1;
            }

            // The result is produced on the first call after Stop whose buffer has run out; the
            // decrement above can bring StopStepCount to 0 in this same call.
            if (Status == LuckyRunStatus.Stop &&
                    StopStepCount == 0)
            {
                if (IsGenerateResult == true)
                {
                    Global.Instance.gDateTime = DateTime.Now;
                    Global.Instance.gTestFlag = true;
                    DateTime startTime = DateTime.Now;

                    LuckyResult result = new LuckyResult();
                    result.LuckyItem = this;

                    int last_index = BLL.Goal.get_last_index(false);
                    int index = 1;

                    int batch_id = BatchId;

                    // Winners are the Prepare goals stored by pre_generate_goal_names, limited to
                    // count. They are shown at once, so the screen stops on them.
                    List<Goal> goals = BLL.Goal.query(Title.Caption, Goal.get_list_status(GoalStatus.Prepare), count);

                    lock (lockShowGoals)
                    {
                        ShowGoals.Clear();
                        ShowGoals.AddRange(goals);
                    }

                    if (!string.IsNullOrEmpty(Global.CurSchema.GoalMusic.Name))
                    {
                        string fullFilePath = string.Format(@"{0}\{1}", Application.StartupPath, Global.CurSchema.GoalMusic.Name);
                        Mp3Manager.Instance.AsynPlay(fullFilePath, false);
                    }
                    
                    if (IsAppendMode)
                    {

                        // As in transferNames, pairing happens only when the cancelled and new
                        // counts match.
                        List<Goal> old_goals = BLL.Goal.query(Title.Caption, Goal.get_list_status(GoalStatus.Cancel), -1);

                        if (old_goals.Count == goals.Count)
                        {
                            List<string> des = new List<string>();
                            for (int i = 0; i < goals.Count; ++i)
                            {
                                BLL.Goal.append(goals[i], old_goals[i]);

                                string d = string.Format("{0}【{1}】--->【{2}】", Title.Caption, old_goals[i].ShowNumber, goals[i].ShowNumber);

                                des.Add(d);
                            }
                            BLL.Log.batch_add(LogType.Result, des);
                        }

                    }
                    else if (goals.Count == count)
                    {
                        // Only when the stored Prepare goals match the expected count are they
                        // numbered after the last index, given batch BatchId + 1, marked New and
                        // added to the result. A short list leaves the result empty.
                        foreach (Goal item in goals)
                        {
                            item.Index = last_index + index;
                            item.BatchId = batch_id + 1;

                            item.Time = DateTime.Now;
                            item.Status = GoalStatus.New;
                            luckys.Add(item);

                            result.AddLuckyName(item);

                            index += 1;
                        }
                    }

                    // The result is queued even when empty, including in append mode, where no
                    // names were added to it.
                    lock (TaskManager.Instance.lock_list)
                    {
                        TaskManager.Instance.results.Enqueue(Guid.NewGuid().ToString(), result);
                    }
                    IsGenerateResult = false;

                    TaskManager.Instance.Action = TaskAction.SaveResult;
                    // With printing set to ENABLE, each batch prints at once and the method
                    // returns. With AFTER_SCROLL, all winners print together once Luckys reaches
                    // LuckyCount.
                    if (BLL.Setting.get_setting_value(BLL.Setting.COMMON_PRINT_ENABLE) == Const.ConstDefine.ENABLE)
                    {
                        PrintEntity item = new PrintEntity();
                        item.goals.AddRange(goals);
                        item.li = this;
                        PrintManager.Instance.caches.Enqueue(DateTime.Now.Ticks.ToString(), item);
                        return;
                    }

                    //滚动屏停止后，进行打印
                    if (BLL.Setting.get_setting_value(BLL.Setting.COMMON_PRINT_ENABLE) == ConstDefine.AFTER_SCROLL)
                    {
                        if (LuckyCount == Luckys.Count)
                        {
                            PrintEntity item = new PrintEntity();
                            item.goals.AddRange(Luckys );
                            item.li = this;
                            PrintManager.Instance.caches.Enqueue(DateTime.Now.Ticks.ToString(), item);
                            return;
                        }
                    }
                    
                }
                else if (ShowGoals.Count == 0)
                {
                    // When stopped with no pending result and nothing on screen, the latest stored
                    // batch is shown. The list object is replaced rather than refilled.
                    lock (lockShowGoals)
                    {
                        ShowGoals = BLL.Goal.query_lastest_batch(Title.Caption);
                    }
                    
                }
            }
            else if (Status == LuckyRunStatus.Running ||
                        StopStepCount > 0)
            {
                // While running or still buffering, fills the screen with random cache picks
                // turned into placeholder goals; none of them are stored.
                DateTime begin = DateTime.Now;

                List<Number> show_names = query_from_caches_for_scroll(count);

                int last_index = BLL.Goal.get_last_index(false);
                int index = 1;

                List<Goal> read_goals = new List<Goal>();

                if (IsAppendMode)
                {
                    // Cancelled goals supply the indices, so placeholders show the positions being
                    // redrawn.
                    read_goals = BLL.Goal.query(Title.Caption, Goal.get_list_status(GoalStatus.Cancel), -1);
                }

                List<Goal> list = new List<Goal>();


                for (int i = 0; i < show_names.Count;++i )
                {
                    Number item = show_names[i];
                    Goal goal = new Goal();
                    goal.ShowNumber = item.KeyValue ;
                    goal.NumberId = item.Id;
                    goal.from_number(item);

                    if (IsAppendMode)
                    {
                        // If the counts differ, the index keeps its default value.
                        if (read_goals.Count == show_names.Count)
                        {
                            goal.Index = read_goals[i].Index;
                        }
                    }
                    else
                    {
                        goal.Index = last_index + index;
                    }

                    
                    // Placeholders use the current batch id, not BatchId + 1 like stored winners;
                    // BatchId queries the store on every pass of the loop.
                    goal.BatchId = BatchId;

                    goal.LuckyItemNumber = Title.Caption;
                    goal.Time = DateTime.Now;
                    goal.Status = GoalStatus.New;
                    list.Add(goal);

                    index += 1;
                }

                lock (lockShowGoals)
                {
                    ShowGoals.Clear();

                    ShowGoals.AddRange(list);
                }


                // Timing text for diagnostics.
                SchemaManager.Instance.DebugInfo = string.Format("生成滚动显示耗时:{0}", ((int)(DateTime.Now - begin).TotalMilliseconds).ToString());
            }
        }

        public void clear_pre_names()
        {
            // Empties the names that transferNames would turn into goals.
            preGoalNames.Clear();
        }

        /// <summary>
        /// 清空预生成展示名单
        /// </summary>
        public void clear_pre_show_names()
        {
            prepare_show_names.Clear();
        }

        /// <summary>
        /// 滚动屏从缓存中获取一些组个姓名
        /// </summary>
       public  List<Number> query_from_caches_for_scroll(int count)
        {
            // Partial Fisher-Yates shuffle over a copy of the cache: each step picks a random
            // position from pos_start onward and moves the value at pos_start into it, so no
            // position is picked twice. At most the cache size is returned, so 5 cached names with
            // count 8 give 5, and an empty cache gives an empty list.
            if (prepare_show_names.Count == 0)
            {
                return new List<Number>();
            }
            int max_count = prepare_show_names.Count;
            int pos_start = 0;
            List<Number> final_prepare_show_names = new List<Number>();
            Random random = new Random((int)DateTime.Now.Ticks);


            List<Number> tmp_source = new List<Number>();
            tmp_source.AddRange(prepare_show_names);

            for (int i = 1; i <= count && pos_start < max_count; ++i)
            {
                int pos = random.Next(pos_start, max_count);
                Number item = tmp_source[pos];

                tmp_source[pos] = tmp_source[pos_start];

                final_prepare_show_names.Add(item);

                pos_start += 1;
            }
            return final_prepare_show_names;
        }

        private bool pre_verify_results(List<Number> preGoalNames)
        {
            // Fails if any two names share a KeyValue; every pair is compared, so the cost grows
            // with the square of the list size.
            for (int i = 0; i < (preGoalNames.Count); ++i)
            {
                Number item1 = preGoalNames[i];

                for (int j = i + 1; j < preGoalNames.Count; ++j)
                {
                    Number item2 = preGoalNames[j];
                    if (item1.KeyValue == item2.KeyValue)
                    {
                        return false;
                    }
                }
            }

            // Walks a copy of the schema's item list.
            List<LuckyItem> lis = new List<LuckyItem>();
            lis.AddRange(Global.CurSchema.LuckyItems);
            // In trial mode, and for the serial values listed, any item in the schema with quotas
            // in use fails verification; other serials skip this check.
            foreach (LuckyItem li in lis)
            {
                if (Obremex.CommonLib.App.Global.IsTrial)
                {
                    if (li.QuotaIsUsed )
                    {
                        return false;
                    }
                }
                else
                {
                    switch (Obremex.CommonLib.App.Global.Serial)
                    {
                        case "T014":
                            if (li.QuotaIsUsed)
                            {
                                return false;
                            }
                            break;
                        case "T099":
                        case "T888":
                            if (li.QuotaIsUsed)
                            {
                                return false;
                            }
                            break;
                    }
                }
            }

            // The count must equal the remaining total LuckyCount - DidCount, so LuckyCount 10
            // with DidCount 4 needs 6 names. In append mode, a count equal to CancelCount is also
            // accepted.
            bool pre_status = true;
            //验证预生成的结果是否有问题
            //比如：预生成的名单不等于理应抽出的数量...
            if (preGoalNames.Count != LuckyCount - DidCount)
            {
                if (IsAppendMode)
                {
                    if (preGoalNames.Count != CancelCount)
                    {
                        pre_status = false;
                    }
                }
                else
                {
                    pre_status = false;
                }

                if (!pre_status)
                {
                    pre_status = false;
                }
            }
            if (!pre_status)
            {
                // Logs once and returns false on a count mismatch.
                Log.OutputInfo(string.Format("【{0}】preGoalNames.Count != LuckyCount - DidCount", Title.Caption));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 预生成数据
        /// </summary>
        /// <returns>是否成功</returns>
        public bool pre_generate_goal_names()
        {
            // Picks the remaining winners at random and shuffles them unless order is kept. When
            // quotas are in use, quota picks replace them. The winners are then stored as Prepare
            // goals and verified; since storing comes first, a false result still leaves the goals
            // in the store.
            int count = 0;

            if (IsAppendMode)
            {
                count = CancelCount;
            }
            else
            {
                count = LuckyCount - DidCount;
            }


            List<Number> final_goal_names = new List<Number>();

            // Drawn from the name pool, with repeats allowed or not as configured on the item.
            final_goal_names = BLL.LuckyName.query_random(count, IsAllowRepeatGoal, true);


            // Unless order is kept, a random remaining element is moved into tmp on each pass,
            // giving a uniform shuffle; removal from the list makes this quadratic in the list
            // size.
            if (!IsGoalByOrderInWhiteNames)
            {
                List<Number> tmp =new List<Number>();
                List<Number> source = new List<Number> ();

                //保存索引引用
                source.AddRange(final_goal_names);

                Random max = new Random((int)DateTime.Now.Ticks);

                int oldcount = final_goal_names.Count ;
                for(int i =0;i<oldcount;++i)
                {
                    int ncount = final_goal_names.Count;
                    int xnum = max.Next (0,ncount);
                    tmp.Add(final_goal_names[xnum]);
                    final_goal_names.RemoveAt(xnum);
                }
                final_goal_names.Clear();
                final_goal_names.AddRange(tmp);

            }

            ///生成分组配额的中奖名单

            if (QuotaIsUsed)
            {
                // Quota mode discards the first draw and takes quota.Count names from each group.
                // It then fills any shortfall from the whole pool and shuffles; for example, count
                // 10 with quotas 3 and 4 takes 7 names, then 3 more.
                final_goal_names.Clear();
                foreach (LuckyQuota quota in Quotas)
                {
                    if (quota.Count == 0) continue;

                    List<Number> list = BLL.LuckyName.query_random(quota.Count, IsAllowRepeatGoal, true, "","",quota.GroupName);

                    if (list.Count > 0)
                    {
                        final_goal_names.AddRange(list);
                    }
                }
                // When the quotas add up to more than count, nothing more is drawn and the list
                // stays longer than count.
                int other_far_left = count - final_goal_names.Count;
                if (other_far_left > 0)
                {
                    List<Number> last_list = BLL.LuckyName.query_random(other_far_left, IsAllowRepeatGoal, true);
                    if (last_list.Count > 0)
                    {
                        final_goal_names.AddRange(last_list);
                    }
                }

                final_goal_names = CollectionHelper.Random(final_goal_names);
            }

            // Indices follow the last stored index, and all goals share batch BatchId + 1;
            // generateNames later applies the same numbering again when the result is produced.
            int last_index = BLL.Goal.get_last_index(false);
            int index = 1;

            int batch_id = BatchId;

            List<Goal> goals = new List<Goal>();

            foreach (Number item in final_goal_names)
            {
                Goal goal = new Goal();
                goal.from_number(item);
                goal.Index = last_index + index;
                goal.BatchId = batch_id + 1;
                goal.LuckyItemNumber = Title.Caption;
                goal.Time = DateTime.Now;
                goal.Status = GoalStatus.Prepare;
                goals.Add(goal);
                index += 1;
            }

            BLL.Goal.batch_add(goals);

            return  pre_verify_results(final_goal_names);
        }

        /// <summary>
        /// 预生成展示的数据
        /// </summary>
        public void pre_generate_show_names()
        {
            // Refills the scroll cache with as many random names as one step shows, or the
            // cancelled count in append mode. Call it before scrolling, since an empty cache makes
            // each tick show nothing.
            int everytimes_luckycount = 0;
            if (IsAppendMode)
            {
                everytimes_luckycount = CancelCount;
            }
            else
            {
                everytimes_luckycount = CurLuckyCount;
            }

            prepare_show_names = BLL.LuckyName.query_random(everytimes_luckycount, IsAllowRepeatGoal, false);
        }

        #region*常规设置*

        /// <summary>
        /// 允许重复抽取
        /// </summary>
        public bool IsAllowRepeatGoal 
        {
            get;
            set ;
        }
        #endregion

        /// <summary>
        /// 已经抽取的数量
        /// </summary>
        public int DidCount
        {
            // Counts Luckyed goals under this item's caption; OverCount runs the same query.
            get
            {
                return BLL.Goal.get_goal_count(Number, Goal.get_list_status(GoalStatus.Luckyed));
            }
        }

        /// <summary>
        /// 预生成的数量
        /// </summary>
        public int PrepareCount
        {
            // Uses Title.Caption directly, the same key that Number returns.
            get
            {
                return BLL.Goal.get_goal_count(Title.Caption, Goal.get_list_status(GoalStatus.Prepare));
            }
        }

        /// <summary>
        /// 撤销的数量
        /// </summary>
        public int CancelCount
        {
            get
            {
                return BLL.Goal.get_goal_count(Number, Goal.get_list_status(GoalStatus.Cancel));
            }
        }

        /// <summary>
        /// 已经确认的数量
        /// </summary>
        public int ConfirmCount
        {
            get
            {
                return BLL.Goal.get_goal_count(Number, Goal.get_list_status(GoalStatus.Confirm));
            }
        }

        /// <summary>
        /// 已经完成的数量
        /// </summary>
        public int OverCount {
            get { return BLL.Goal.get_goal_count(Number, Goal.get_list_status(GoalStatus.Luckyed)); }
        }

        /// <summary>
        /// 新产生的
        /// </summary>
        public int NewCount
        {
            get
            {
                // Counts goals with status New, the status that stored winners get when a result
                // is produced.
                return BLL.Goal.get_goal_count(Number, Goal.get_list_status(GoalStatus.New));
            }
        }

        #region*表格参数设置*

        int colCount;

        /// <summary>
        /// 表格列数
        /// </summary>
        public int ColumnCount
        {
            get { return colCount; }
            set { colCount = value; }
        }

        int rowSpace;

        /// <summary>
        /// 行间隔
        /// </summary>
        public int RowSpace
        {
            get { return rowSpace; }
            set { rowSpace = value; }
        }        
        
        #endregion

        /// <summary>
        /// Copies the settings set below, not runtime state: status, winners, quotas and the show
        /// lists start fresh. Title is cloned, while Image is shared with the source.
        /// </summary>
        public LuckyItem Clone()
        {
            LuckyItem item = new LuckyItem();
            item.ColumnCount = ColumnCount ;
            item.RowSpace = RowSpace;
            item.LuckyCount = LuckyCount;
            item.Title = Title.Clone();
            item.Image = Image;
            item.IsShowLIUI = IsShowLIUI;
            item.IsAllowRepeatGoal = IsAllowRepeatGoal;
            item.IsTemp = IsTemp;
            item.PrizeName = PrizeName;
            item.IsGoalByOrderInWhiteNames = IsGoalByOrderInWhiteNames;
            item.IsScrollOnlyInWhiteNames = IsScrollOnlyInWhiteNames;
            return item;
        }

        /// <summary>
        /// A missing LuckyCount keeps 0, and a non-integer value makes int.Parse throw. Boolean
        /// attributes read here are true only when they equal ConstDefine.TRUE exactly.
        /// </summary>
        public static LuckyItem LoadFromXml(XmlNode node)
        {
            LuckyItem item = new LuckyItem();

            item.Title = LuckyTitle.LoadFromXml(node, "Title");
            item.PrizeName = Xml.ReadStringAttributeValue(node, "craftName", "");

            XmlAttribute attrLuckyCount = node.Attributes["LuckyCount"];
            if (attrLuckyCount != null)
            {
                item.LuckyCount = int.Parse (attrLuckyCount .Value) ;
            }

            XmlAttribute attrIsShowLIUI = node.Attributes["IsShowLIUI"];
            if (attrIsShowLIUI != null)
            {
                item.IsShowLIUI = attrIsShowLIUI.Value == Const.ConstDefine.TRUE?true :false ;
            }

            XmlAttribute attrIsAllowRepeatGoal = node.Attributes["IsAllowRepeatGoal"];
            if (attrIsAllowRepeatGoal != null)
            {
                item.IsAllowRepeatGoal = attrIsAllowRepeatGoal.Value == Const.ConstDefine.TRUE ? true : false;
            }
            else
            {
                item.IsAllowRepeatGoal = false;
            }

            item.Image = LuckyImage.LoadFromXml(node, "LuckyItemImage");

            // A missing or zero ColumnCount falls back to the default, which keeps countParam's
            // divisor nonzero.
            item.ColumnCount = Xml.ReadIntAttributeValue(node, "ColumnCount", 0);
            if (item.ColumnCount == 0)
            {
                item.ColumnCount = item.default_ColumnCount;
            }

            item.IsGoalByOrderInWhiteNames = Xml.ReadBoolAttributeValue(node, "IsGoalByOrderInWhiteNames", false);
            item.IsScrollOnlyInWhiteNames = Xml.ReadBoolAttributeValue(node, "IsScrollOnlyInWhiteNames", false);
            
            return item;
        }

        /// <summary>
        /// Writes the attributes that LoadFromXml reads, plus TitleName and GroupCount, which it
        /// does not read back. The image node is left out when Image is null.
        /// </summary>
        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);

            XmlNode titleNode = Title.SaveToXml(document, "Title");
            node.AppendChild(titleNode);

            Xml.WriteStringAttributeValue(document, node, "TitleName", Number);
            Xml.WriteStringAttributeValue(document, node, "craftName", PrizeName);

            XmlAttribute attrLuckyCount = document.CreateAttribute("LuckyCount");
            attrLuckyCount.Value = LuckyCount.ToString();
            node.Attributes.Append(attrLuckyCount);

            XmlAttribute attrGroupCount = document.CreateAttribute("GroupCount");
            attrGroupCount.Value = this.GroupCount.ToString();
            node.Attributes.Append(attrGroupCount);

            if (Image!=null)
            {
                XmlNode imageNode = Image.SaveToXml(document,"LuckyItemImage");
                node.AppendChild(imageNode);
            }

            Xml.WriteIntAttributeValue(document, node, "ColumnCount", ColumnCount );

            XmlAttribute attrIsShowLIUI = document.CreateAttribute("IsShowLIUI");
            attrIsShowLIUI.Value = IsShowLIUI ? Const.ConstDefine.TRUE :ConstDefine.FLASE ;
            node.Attributes.Append(attrIsShowLIUI);

            XmlAttribute attrIsAllowRepeatGoal = document.CreateAttribute("IsAllowRepeatGoal");
            attrIsAllowRepeatGoal.Value = !IsAllowRepeatGoal ? Const.ConstDefine.FLASE :ConstDefine.TRUE;
            node.Attributes.Append(attrIsAllowRepeatGoal);


            Xml.WriteBoolAttributeValue(document, node, "IsGoalByOrderInWhiteNames", IsGoalByOrderInWhiteNames);
            Xml.WriteBoolAttributeValue(document, node, "IsScrollOnlyInWhiteNames", IsScrollOnlyInWhiteNames);

            return node;
        }
    }
}
