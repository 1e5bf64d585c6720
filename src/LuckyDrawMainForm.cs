/*
 * Runs the draw window. A 40 ms timer drives background tasks, printing and the rendering of
 * UI.Manager's canvas below the menu, and the space key moves the current prize item through its
 * draw cycle via SchemaManager. Menu commands import and export the name list, cancel the current
 * item's last batch, arm a redraw of cancelled places and open the settings forms. Closing stops
 * the timer before SchemaManager shuts down and frees its resources.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Enumeration;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 抽奖主窗口:显示UI.Manager的画布,空格键开始和停止抽奖,菜单进入其他功能
    /// </summary>
    public class LuckyDrawMainForm : Form
    {
        private MenuStrip menu = new MenuStrip();
        private Timer timer = new Timer();

        public LuckyDrawMainForm()
        {
            Text = "抽奖";
            WindowState = FormWindowState.Maximized;
            DoubleBuffered = true;
            KeyPreview = true;
            menu.Items.Add(new ToolStripMenuItem("名单(&N)", null,
                new ToolStripMenuItem("导入名单(&I)...", null, importToolStripMenuItem_Click),
                new ToolStripMenuItem("导出名单(&E)...", null, exportToolStripMenuItem_Click)));
            menu.Items.Add(new ToolStripMenuItem("抽奖(&D)", null,
                new ToolStripMenuItem("新的抽奖(&N)", null, (s, e) => SchemaManager.Instance.BeginLucky()),
                new ToolStripMenuItem("显示/隐藏结果(&R)", null, (s, e) => SchemaManager.Instance.IsShowResult = !SchemaManager.Instance.IsShowResult),
                new ToolStripMenuItem("撤销当前奖项最后一批(&C)", null, cancelToolStripMenuItem_Click),
                new ToolStripMenuItem("重抽撤销的名额(&A)", null, appendToolStripMenuItem_Click),
                new ToolStripMenuItem("退出(&X)", null, (s, e) => Close())));
            menu.Items.Add(new ToolStripMenuItem("设置(&S)", null,
                new ToolStripMenuItem("编辑当前奖项(&P)...", null, editItemToolStripMenuItem_Click),
                new ToolStripMenuItem("名字背景效果(&B)...", null, (s, e) => new NameBGEffectForm().ShowDialog(this)),
                new ToolStripMenuItem("副标题效果(&T)...", null, (s, e) => new SubTitleEffectForm().ShowDialog(this)),
                new ToolStripMenuItem("结果显示效果(&R)...", null, (s, e) => new ResultEffectForm(Global.CurSchema.ResultArea).ShowDialog(this))));
            MainMenuStrip = menu;
            Controls.Add(menu);
            KeyUp += LuckyDrawMainForm_KeyUp;
            FormClosing += LuckyDrawMainForm_FormClosing;

            // This gives about 25 ticks a second. Each tick runs pending tasks and printing,
            // renders a frame sized to the client area minus the menu, then invalidates so OnPaint
            // shows the frame.
            timer.Interval = 40;
            timer.Tick += timer_Tick;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            TaskManager.Instance.Run();
            PrintManager.Instance.Run();
            UI.Manager.Instance.Render(new Size(ClientSize.Width, ClientSize.Height - menu.Height));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawn at the menu's height so the frame sits below the menu bar, matching the size
            // rendered in timer_Tick.
            UI.Manager.Instance.Paint(e.Graphics, 0, menu.Height);
        }

        //松开空格键时响应,否则按下时弹出的提示框会被松开的空格键立即关闭
        private void LuckyDrawMainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Other keys are left alone, and so is the space key when no schema is loaded.
            if (e.KeyCode != Keys.Space || Global.CurSchema == null)
            {
                return;
            }
            e.Handled = true;
            LuckyItem li = Global.CurSchema.CurrentLuckyItem;
            if (li != null && li.Status == LuckyRunStatus.Running)
            {
                // Pressing space while the item is running stops it and flags its result for
                // generation. While that flag is set, StopStepCount is above 0, or a task is
                // pending, further presses are ignored by the check below.
                li.Status = LuckyRunStatus.Stop;
                li.IsGenerateResult = true;
                li.StopStepCount = 5;
                return;
            }
            //停止后的结果还没有保存完
            if (li != null && (li.IsGenerateResult || li.StopStepCount > 0 || TaskManager.Instance.Action != TaskAction.None))
            {
                return;
            }
            // With no current item and no results yet, a new draw is begun before advancing.
            if (li == null && !SchemaManager.Instance.HasResult)
            {
                SchemaManager.Instance.BeginLucky();
            }
            // SchemaManager then advances and launches its task, with this form passed in.
            SchemaManager.Instance.Next();
            SchemaManager.Instance.LaunchTask(this);
        }

        /// <summary>
        /// 导入名单:第0列为主键,第1到10列为Col1到Col10,已经存在的主键跳过
        /// </summary>
        public int import_names(string filePath)
        {
            // Each row becomes a Number in the default group, unless its column 0 value already
            // exists in that group.
            DataTable dt = ExcelIOHelper.Instance.ReadFile(filePath, 0);
            List<Number> names = new List<Number>();
            foreach (DataRow dr in dt.Rows)
            {
                if (BLL.LuckyName.IsExistRepeat(dr[0].ToString(), BLL.LuckyName.default_group_id))
                {
                    continue;
                }
                // Columns 1 to 10 fill Col1 to Col10, and missing columns become empty strings: a
                // sheet with 4 columns fills Col1 to Col3 and leaves Col4 to Col10 empty.
                string[] cols = Enumerable.Range(1, 10).Select(i => i < dt.Columns.Count ? dr[i].ToString() : "").ToArray();
                names.Add(new Number()
                {
                    GroupId = BLL.LuckyName.default_group_id,
                    Col1 = cols[0], Col2 = cols[1], Col3 = cols[2], Col4 = cols[3], Col5 = cols[4],
                    Col6 = cols[5], Col7 = cols[6], Col8 = cols[7], Col9 = cols[8], Col10 = cols[9]
                });
            }
            // After saving, the name cache is cleared so later reads see the new names. The return
            // value counts the rows added, not the rows read.
            SchemaManager.Instance.SaveNames(names);
            NameManager.Reload();
            return names.Count;
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog() { Filter = "Excel文件|*.xls;*.xlsx" };
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                MessageBox.Show(string.Format("导入了{0}个名字。", import_names(dlg.FileName)));
            }
            catch (Exception ex)
            {
                // Any failure while reading or saving is logged and shown to the user rather than
                // escaping the click handler.
                BLL.Log.OutputException(ex);
                MessageBox.Show("导入失败:" + ex.Message);
            }
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog() { Filter = "Excel 2007文件|*.xlsx|Excel 2003文件|*.xls" };
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Exports every name returned by LuckyName.query; success or failure is only
                // reported to the user, not thrown.
                bool ok = SchemaManager.Instance.SaveNamesForFile(dlg.FileName, BLL.LuckyName.query(new ProgressInfo()));
                MessageBox.Show(ok ? "导出成功。" : "导出失败。");
            }
        }

        private void editItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LuckyItemEditForm form = new LuckyItemEditForm();
            // With no current item, the first item is edited, or null when the schema has no
            // items. The schema is saved only on OK.
            form.item = Global.CurSchema.CurrentLuckyItem ?? Global.CurSchema.LuckyItems.FirstOrDefault();
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                Global.CurSchema.Save();
            }
        }

        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LuckyItem li = Global.CurSchema.CurrentLuckyItem;
            if (li == null)
            {
                return;
            }
            // The newest Luckyed batch of the item is marked Cancel, saved, and then reported to
            // SchemaManager.
            List<Goal> mans = BLL.Goal.query_lastest_batch(li.Number);
            foreach (Goal goal in mans)
            {
                goal.Status = GoalStatus.Cancel;
            }
            BLL.Goal.batch_update(mans);
            SchemaManager.Instance.CancelResult(li, mans);
        }

        private void appendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LuckyItem li = Global.CurSchema.CurrentLuckyItem;
            // Append mode is set only when the item has cancelled places to refill; nothing is
            // drawn here.
            if (li != null && li.CancelCount > 0)
            {
                li.IsAppendMode = true;
            }
        }

        private void LuckyDrawMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped first so no tick renders or runs tasks while SchemaManager
            // stops and frees its resources.
            timer.Stop();
            SchemaManager.Instance.stop();
            SchemaManager.Instance.clear_resource();
        }
    }
}
