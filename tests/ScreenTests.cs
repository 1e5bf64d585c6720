/*
 * Paints the main window into an 800x600 bitmap and checks regions by counting pixels of a chosen
 * colour, next to checks of database creation, menu commands, the prize editor and small geometry
 * and font helpers. Screen sets the client size, runs one timer tick by reflection and paints
 * through the UI manager, so each call yields the next frame. Count samples every second pixel in
 * x and in y, so its totals cover about a quarter of an area. Menu finds a drop-down item by its
 * full text, including the & shortcut marker.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw;
using Obremex.LuckyDraw.Model;
using Xunit;

namespace LuckyDraw.Tests
{
    public class ScreenTests : TestBase
    {
        private static Bitmap Screen(LuckyDrawMainForm form)
        {
            // The size is fixed before the tick so that the region rectangles used in the asserts
            // line up with the bitmap.
            form.ClientSize = new Size(800, 600);
            Call(form, "timer_Tick", null, null);
            Bitmap bmp = new Bitmap(800, 600);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The whole scene is painted at offset 0,0 into the bitmap instead of into the
                // window.
                Obremex.LuckyDraw.UI.Manager.Instance.Paint(g, 0, 0);
            }
            return bmp;
        }

        private static int Count(Bitmap bmp, Rectangle area, Func<Color, bool> match)
        {
            int n = 0;
            // Stepping by 2 samples one pixel in four, so a 600x250 area gives at most 300 x 125 =
            // 37500 samples.
            for (int x = area.Left; x < area.Right; x += 2)
                for (int y = area.Top; y < area.Bottom; y += 2)
                    if (match(bmp.GetPixel(x, y))) n++;
            return n;
        }

        private static ToolStripMenuItem Menu(LuckyDrawMainForm form, string text)
        {
            // Only second-level items are searched, every top-level item is cast to
            // ToolStripMenuItem, and First throws when no item matches.
            return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripMenuItem>()).First(i => i.Text == text);
        }

        [Fact]
        public void The_start_creates_the_database_from_the_shipped_schema()
        {
            // A new file in the temp folder makes CreateDatabase build the tables from nothing.
            SqlLiteHelper.Instance.DBPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Assert.True(Program.CreateDatabase());
            // The new database carries key "1", printing off ("0") and group 1 named 默认分组.
            Assert.Equal("1", Obremex.LuckyDraw.BLL.Setting.DBKey);
            Assert.Equal("0", Obremex.LuckyDraw.BLL.Setting.get_setting_value(Obremex.LuckyDraw.BLL.Setting.COMMON_PRINT_ENABLE));
            Assert.Equal("默认分组", Rows("select Name from NameGroup where Id = 1")[0]["Name"]);
        }

        [Fact]
        public void The_window_draws_the_title_then_the_scrolling_grid_and_the_prize_picture()
        {
            AddNames(10);
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            // Yellow marks the title text at the top and the dark red range marks grid cells;
            // before any draw the grid area has no such cells.
            Func<Color, bool> yellow = c => c.R > 200 && c.G > 200 && c.B < 80;
            Rectangle grid = new Rectangle(100, 300, 600, 250);
            Func<Color, bool> cell = c => c.R > 60 && c.R < 100 && c.G < 15;
            Bitmap idle = Screen(form);
            Assert.True(Count(idle, new Rectangle(0, 0, 800, 80), yellow) > 20);
            Assert.Equal(0, Count(idle, grid, cell));

            using (Bitmap red = new Bitmap(40, 40))
            {
                // The picture is filled with Lime, so green pixels in the left band can only come
                // from the prize picture.
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Lime);
                red.Save(Path.Combine(Bin, "prize.png"));
            }
            Global.CurSchema.LuckyItems[0].Image.Name = "prize.png";
            Space(form);
            // Winners appear asynchronously, so the test waits until three names are on screen
            // before taking the frame.
            WaitFor(() => Global.CurSchema.CurrentLuckyItem.GetShowNames().Count == 3);
            Bitmap running = Screen(form);
            Assert.True(Count(running, grid, cell) > 1000);
            Assert.True(Count(running, new Rectangle(0, 150, 200, 450), c => c.G > 200 && c.R < 50) > 50);
            Global.CurSchema.clear_resource();
        }

        [Fact]
        public void A_scrolling_subtitle_moves_between_frames()
        {
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            Rectangle band = new Rectangle(0, 85, 800, 30);
            Func<Color, bool> white = c => c.R > 200 && c.G > 200 && c.B > 200;
            Bitmap first = Screen(form);
            // With scrolling off, two frames show the same amount of white in the subtitle band.
            Assert.Equal(Count(first, band, white), Count(Screen(form), band, white));
            Global.CurSchema.SubTitle.IsScroll = true;
            Bitmap a = Screen(form), b = Screen(form);
            // With scrolling on, the row at y = 100 differs between two frames taken one tick
            // apart.
            Assert.NotEqual(Enumerable.Range(0, 400).Select(x => a.GetPixel(x * 2, 100)), Enumerable.Range(0, 400).Select(x => b.GetPixel(x * 2, 100)));
        }

        [Fact]
        public void The_results_screen_lists_the_winners_when_shown_from_the_menu()
        {
            AddNames(10);
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            DrawRound(form);
            Func<Color, bool> yellow = c => c.R > 200 && c.G > 200 && c.B < 80;
            Rectangle left = new Rectangle(0, 60, 300, 200);
            // Showing the results from the menu must add more than 100 yellow samples in the upper
            // left.
            int before = Count(Screen(form), left, yellow);
            Menu(form, "显示/隐藏结果(&R)").PerformClick();
            Assert.True(SchemaManager.Instance.IsShowResult);
            Assert.True(Count(Screen(form), left, yellow) > before + 100);
        }

        [Fact]
        public void New_draw_from_the_menu_clears_the_winners_and_closing_stops_the_worker()
        {
            AddNames(10);
            LuckyDrawMainForm form = new LuckyDrawMainForm();
            DrawRound(form);
            Menu(form, "新的抽奖(&N)").PerformClick();
            // New draw removes every Goal row, clears the current item and empties Results.
            Assert.Empty(Rows("select * from Goal"));
            Assert.Null(Global.CurSchema.CurrentLuckyItem);
            Assert.Empty(SchemaManager.Instance.Results);

            // The worker flag is on while the form lives, and Exit from the menu turns it off.
            Assert.True(SchemaManager.Instance.EnableRunTask);
            form.Show();
            Menu(form, "退出(&X)").PerformClick();
            Assert.False(SchemaManager.Instance.EnableRunTask);
        }

        [Fact]
        public void The_prize_editor_saves_its_fields_and_refuses_more_places_than_entrants()
        {
            AddNames(10);
            LuckyItemEditForm form = new LuckyItemEditForm() { item = Global.CurSchema.LuckyItems[0] };
            Field<TextBox>(form, "tbxTitle").Text = "幸运奖";
            // Four places is accepted for ten entrants, so Save sets DialogResult to OK.
            Field<ComboBox>(form, "cbxLuckyCount").Text = "4";
            Field<ComboBox>(form, "cbxColumnCount").Text = "2";
            Field<ComboBox>(form, "cbxRowSpace").Text = "3";
            Call(form, "btnSave_Click", null, null);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new object[] { "幸运奖", 4, 2, 3 }, new object[] { form.item.Title.Caption, form.item.LuckyCount, form.item.ColumnCount, form.item.RowSpace });

            // Text that is not a number keeps the item's value.
            Field<ComboBox>(form, "cbxLuckyCount").Text = "五";
            Field<ComboBox>(form, "cbxRowSpace").Text = "";
            Call(form, "btnSave_Click", null, null);
            // An empty box is treated the same way as the non-number, leaving RowSpace at 3.
            Assert.Equal(new object[] { 4, 3 }, new object[] { form.item.LuckyCount, form.item.RowSpace });

            // DialogResult is reset so that a refused save can be told apart from the earlier OK.
            form.DialogResult = DialogResult.None;
            Field<ComboBox>(form, "cbxLuckyCount").Text = "8";
            // Eight places is refused with one message and DialogResult stays None, whereas four
            // was accepted.
            Assert.Single(CloseDialogs(() => Call(form, "btnSave_Click", null, null)));
            Assert.Equal(DialogResult.None, form.DialogResult);
        }

        [Fact]
        public void The_prize_editor_import_button_is_wired_to_its_handler()
        {
            LuckyItemEditForm form = new LuckyItemEditForm();
            Button button = Field<Button>(form, "btnImportImage");
            // The click handler is read from the control's private event list under the ClickEvent
            // key, so the designer wiring is checked without clicking the button.
            object key = typeof(Control).GetField("ClickEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Delegate handler = ((System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(button))[key];
            Assert.Equal("btnImportImage_Click", handler.Method.Name);
        }

        [Fact]
        public void Grid_parameters_split_the_area_by_columns_and_rows()
        {
            LuckyItem li = new LuckyItem() { ColumnCount = 3 };
            int rows;
            float colWidth, rowHeight;
            // Seven cells in three columns need 3 rows; 1000/3 truncates to a width of 333, and
            // 600/3 gives a height of 200.
            li.countParam(7, 1000, 600, out rows, out colWidth, out rowHeight);
            Assert.Equal(new object[] { 3, 333f, 200f }, new object[] { rows, colWidth, rowHeight });
            li.countParam(6, 1000, 600, out rows, out colWidth, out rowHeight);
            // Six cells fill exactly two rows of three.
            Assert.Equal(2, rows);
        }

        [Fact]
        public void Hit_tests_and_font_styles_follow_their_rules()
        {
            Rectangle rect = new Rectangle(10, 10, 20, 20);
            // By default IsInclude counts both edges, 10 and 30, but not 31; with 0 as the second
            // argument the left edge no longer counts.
            Assert.True(rect.IsInclude(new Point(10, 15)));
            Assert.True(rect.IsInclude(new Point(30, 15)));
            Assert.False(rect.IsInclude(new Point(10, 15), 0));
            Assert.False(rect.IsInclude(new Point(31, 15)));

            // ToFontStyle accepts only an exact single style name; combined or lower-case text
            // gives Regular.
            Assert.Equal(FontStyle.Bold, "Bold".ToFontStyle());
            Assert.Equal(FontStyle.Regular, "Bold, Italic".ToFontStyle());
            Assert.Equal(FontStyle.Regular, "bold".ToFontStyle());
        }
    }
}
