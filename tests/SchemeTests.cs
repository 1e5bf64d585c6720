/*
 * Checks that a scheme survives a save and a reload from its XML file under TempConfig, and that
 * the settings dialogs write their values into Global.CurSchema. SaveAndReload saves the scheme
 * and calls ReLoad, which puts a new object in Global.CurSchema, so tests read the reloaded values
 * from the returned object rather than from the one they changed. Dialog handlers are called by
 * reflection through Call and Field after the controls are filled in as a user would fill them.
 * Loading a file that is not a scheme, or a missing scheme when the template is absent, must leave
 * no current scheme.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Obremex.LuckyDraw;
using Xunit;

namespace LuckyDraw.Tests
{
    public class SchemeTests : TestBase
    {
        /// <summary>
        /// Scheme files live in the TempConfig folder beside the program.
        /// </summary>
        private static string SchemePath(string name)
        {
            return Path.Combine(Bin, "TempConfig", name);
        }

        /// <summary>
        /// Saves the scheme, then loads it again from its file as a restart does.
        /// </summary>
        private static Obremex.LuckyDraw.Schema.Schema SaveAndReload()
        {
            Global.CurSchema.Save();
            SchemaManager.Instance.ReLoad();
            // The fresh object from ReLoad is returned because the caller's earlier reference is
            // no longer the current scheme.
            return Global.CurSchema;
        }

        [Fact]
        public void A_first_start_copies_the_template_and_loads_it()
        {
            // On a first start the default scheme file is a byte-for-byte text copy of the
            // template, and its file name serves as both Name and Number.
            Assert.Equal(File.ReadAllText(SchemePath("模板.xml")), File.ReadAllText(SchemePath("系统默认.xml")));
            Assert.Equal("系统默认.xml", Global.CurSchema.Name);
            Assert.Equal("系统默认.xml", Global.CurSchema.Number);
            // The template's three prize items have 3, 2 and 1 places, which the draw tests rely
            // on.
            Assert.Equal(new[] { 3, 2, 1 }, Global.CurSchema.LuckyItems.ConvertAll(li => li.LuckyCount));
            Assert.Equal(10, Global.CurSchema.ColumnHeaders.ExtendColumns.Count);
            Assert.Equal(3, Global.CurSchema.ColumnHeaderCount);
            // The ten extend columns add up to a total width of 600.
            Assert.Equal(600, Global.CurSchema.GetTotalExtendColumnsWidth());
        }

        [Fact]
        public void A_file_that_is_not_a_scheme_or_a_missing_template_leaves_no_scheme()
        {
            // A file whose root element is not a scheme shows one load-failure message naming the
            // file and leaves no current scheme.
            File.WriteAllText(SchemePath("坏.xml"), "<Other />");
            Assert.Equal(new[] { "坏.xml加载失败，请检查文件格式" }, CloseDialogs(() => SchemaManager.Instance.ReLoad("坏.xml")));
            Assert.Null(Global.CurSchema);

            // The template is moved aside so that a missing scheme cannot be created from it; the
            // finally block puts it back and deletes the bad file so later tests find the folder
            // as before.
            File.Move(SchemePath("模板.xml"), SchemePath("模板.bak"));
            try
            {
                Assert.Single(CloseDialogs(() => SchemaManager.Instance.ReLoad("无.xml")));
                Assert.Null(Global.CurSchema);
                // No file is created for the missing scheme when there is no template to copy.
                Assert.False(File.Exists(SchemePath("无.xml")));
            }
            finally
            {
                File.Move(SchemePath("模板.bak"), SchemePath("模板.xml"));
                File.Delete(SchemePath("坏.xml"));
            }
        }

        [Fact]
        public void Prize_items_are_saved_with_the_scheme_and_cloned_with_their_settings()
        {
            LuckyItem li = Global.CurSchema.LuckyItems[0];
            li.LuckyCount = 7;
            li.PrizeName = "电视机";
            li.ColumnCount = 2;
            li.IsAllowRepeatGoal = true;
            li.IsShowLIUI = false;
            li.IsGoalByOrderInWhiteNames = true;
            li.Image.Name = "tv.png";

            // Clone copies the settings but not the Title object itself, since changing the
            // clone's caption leaves the original's caption untouched.
            LuckyItem clone = li.Clone();
            Assert.Equal(new object[] { 7, "电视机", 2, true, "三等奖" }, new object[] { clone.LuckyCount, clone.PrizeName, clone.ColumnCount, clone.IsAllowRepeatGoal, clone.Title.Caption });
            clone.Title.Caption = "特等奖";
            Assert.Equal("三等奖", li.Title.Caption);

            // After a reload every edited field, including the picture name, comes back from the
            // file.
            LuckyItem back = SaveAndReload().LuckyItems[0];
            Assert.Equal(new object[] { "三等奖", 7, "电视机", 2, true, false, true, "tv.png" },
                new object[] { back.Title.Caption, back.LuckyCount, back.PrizeName, back.ColumnCount, back.IsAllowRepeatGoal, back.IsShowLIUI, back.IsGoalByOrderInWhiteNames, back.Image.Name });
        }

        [Fact]
        public void A_zero_column_count_falls_back_to_one_column()
        {
            XmlDocument doc = new XmlDocument();
            // A ColumnCount of 0 is read as one column, and a missing repeat attribute reads as
            // false.
            doc.LoadXml("<LuckyItem LuckyCount='2' ColumnCount='0'><Title Caption='x' /></LuckyItem>");
            LuckyItem li = LuckyItem.LoadFromXml(doc.DocumentElement);
            Assert.Equal(1, li.ColumnCount);
            Assert.Equal(2, li.LuckyCount);
            Assert.False(li.IsAllowRepeatGoal);
        }

        [Fact]
        public void Fonts_and_layouts_keep_their_values_through_the_file()
        {
            LuckyTitle title = Global.CurSchema.Title;
            // Alpha, family, a fractional size and both style fields get distinct values so each
            // one is checked on its own.
            title.Font = new LuckyFont() { Color = Color.FromArgb(100, 1, 2, 3), Family = "宋体", Size = 12.5f, Style = FontStyle.Italic, Weight = FontStyle.Bold };
            title.Layout.IsShow = false;
            title.Layout.XOffset = -4;
            title.Layout.YOffset = 9;

            LuckyTitle back = SaveAndReload().Title;
            // Colours are compared with ToArgb so the alpha byte is checked along with the RGB
            // bytes.
            Assert.Equal(Color.FromArgb(100, 1, 2, 3).ToArgb(), back.Font.Color.ToArgb());
            Assert.Equal(new object[] { "宋体", 12.5f, FontStyle.Italic, FontStyle.Bold }, new object[] { back.Font.Family, back.Font.Size, back.Font.Style, back.Font.Weight });
            Assert.Equal(new object[] { false, -4, 9 }, new object[] { back.Layout.IsShow, back.Layout.XOffset, back.Layout.YOffset });
        }

        [Fact]
        public void The_result_area_is_saved_with_the_scheme_and_has_defaults_without_an_element()
        {
            Global.CurSchema.ResultArea.PictureHeight = 222;
            Global.CurSchema.ResultArea.IsShowCaption = false;
            Global.CurSchema.ResultArea.CaptionFont.Size = 40f;
            Global.CurSchema.ResultArea.NameFont.Size = 18f;
            LuckyResultArea back = SaveAndReload().ResultArea;
            Assert.Equal(222, back.PictureHeight);
            Assert.False(back.IsShowCaption);
            Assert.Equal(new[] { 40f, 18f }, new[] { back.CaptionFont.Size, back.NameFont.Size });

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Schema />");
            // A Schema element without a ResultArea child gives the defaults 100, 10, 5 and true.
            LuckyResultArea none = LuckyResultArea.LoadFromXml(doc.DocumentElement, "ResultArea");
            Assert.Equal(new object[] { 100, 10, 5, true }, new object[] { none.PictureHeight, none.SpaceCaptionName, none.SpaceName, none.IsShowCaption });
        }

        /// <summary>
        /// The alpha text is clamped to 0..255, and text that is not a number falls back to 128:
        /// "300" gives 255 and "-5" gives 0.
        /// </summary>
        [Theory]
        [InlineData("60", 60)]
        [InlineData("300", 255)]
        [InlineData("-5", 0)]
        [InlineData("半透明", 128)]
        public void The_name_background_dialog_stores_mask_and_clamped_alpha(string alpha, int expected)
        {
            NameBGEffectForm form = new NameBGEffectForm();
            // Load runs first so the dialog is filled from the scheme before its controls are
            // changed.
            Call(form, "NameEffectForm_Load", null, null);
            Field<CheckBox>(form, "cbxIsShowAlpha").Checked = false;
            Field<TextBox>(form, "tbxShowBGAlpha").Text = alpha;
            Call(form, "btnApply_Click", null, null);

            // Reloading shows that Apply saved the file, not only the object in memory.
            SchemaManager.Instance.ReLoad();
            Assert.False(Global.CurSchema.BGEffect.IsShowBGAlpha);
            Assert.Equal(expected, Global.CurSchema.BGEffect.BGColor.A);
        }

        [Fact]
        public void The_subtitle_dialog_turns_scrolling_on_and_saves_it()
        {
            SubTitleEffectForm form = new SubTitleEffectForm();
            Call(form, "SubTitleEffectForm_Load", null, null);
            Field<CheckBox>(form, "cbxSubTitleIsScroll").Checked = true;
            // Ticking the box already changes the scheme in memory; the reload after Apply checks
            // that the file holds it too.
            Assert.True(Global.CurSchema.SubTitle.IsScroll);
            Call(form, "btnApply_Click", null, null);
            Assert.True(SaveAndReload().SubTitle.IsScroll);
        }

        [Fact]
        public void The_result_dialog_stores_its_settings_and_refreshes_the_results()
        {
            ResultEffectForm form = new ResultEffectForm(Global.CurSchema.ResultArea);
            Call(form, "ResultEffectForm_Load", null, null);
            Field<CheckBox>(form, "cbxIsShowAlpha").Checked = false;
            Field<TextBox>(form, "tbxSpaceResultCaptionName").Text = "31";
            Field<TextBox>(form, "tbxSpaceResultName").Text = "32";
            Field<TextBox>(form, "tbxResultHeight").Text = "33";
            Call(form, "btnApply_Click", null, null);

            // Apply also turns the results display on.
            Assert.True(SchemaManager.Instance.IsShowResult);
            SchemaManager.Instance.ReLoad();
            LuckyResultArea ra = Global.CurSchema.ResultArea;
            Assert.Equal(new object[] { false, 31, 32, 33 }, new object[] { ra.IsShowAlpha, ra.SpaceCaptionName, ra.SpaceName, ra.PictureHeight });

            // A box left empty keeps its value, and the others are still saved.
            form = new ResultEffectForm(ra);
            Call(form, "ResultEffectForm_Load", null, null);
            Field<CheckBox>(form, "cbxIsShowAlpha").Checked = true;
            Field<TextBox>(form, "tbxResultHeight").Text = "";
            Call(form, "btnApply_Click", null, null);
            SchemaManager.Instance.ReLoad();
            ra = Global.CurSchema.ResultArea;
            // 33 is the height saved by the first Apply, and the checkbox change made in the
            // second dialog is kept alongside it.
            Assert.Equal(new object[] { true, 33 }, new object[] { ra.IsShowAlpha, ra.PictureHeight });
        }
    }
}
