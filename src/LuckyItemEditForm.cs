/*
 * A Windows Forms dialog that edits one LuckyItem in place. Load fills the combo boxes and copies
 * the item's fields into the controls, or sets defaults and creates a new item. btnSave_Click
 * copies the controls back into that same object. It then adds up the LuckyCount of every
 * non-repeat item in the current schema and shows a message box instead of accepting when the
 * total exceeds BLL.LuckyName.get_all_count(). Image choices are files in a folder whose path is
 * built from Application.StartupPath: update_images lists them, loadPreview shows one, and import
 * and delete change the folder and then rebuild the list.
 */
namespace Obremex.LuckyDraw
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Drawing;
    using global::System.IO;
    using global::System.Data;
    using global::System.Text;
    using global::System.Windows.Forms;
    using global::System.Runtime.CompilerServices;

    public class LuckyItemEditForm : Form
    {
        private IContainer components = null;
        private Button btnSave;
        private Button btnClose;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private ComboBox cbxLuckyCount;
        private Label label2;
        private Label label3;
        private Label label8;
        private CheckBox cbxIsAllowRepeatGoal;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private ComboBox cbxColumnCount;
        private Label label23;
        private Label label9;
        private Label label10;
        private Button btnImportImage;
        private ComboBox cbxImage;
        private Label label5;
        private PictureBox pbxPreview;
        private Label label6;
        private TextBox tbxPrizeName;
        private ComboBox cbxRowSpace;
        private CheckBox cbxIsShowLIUI;
        private Label label4;
        private TextBox tbxTitle;
        private LuckyItem ea;
        private bool eb;

        /// <summary>
        /// Sets SaveAndClose before InitializeComponent, so a save that passes the check closes the
        /// dialog unless a caller turns the flag off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LuckyItemEditForm()
        {
            this.SaveAndClose = true;
            this.InitializeComponent();
        }

        /// <summary>
        /// The object the dialog edits directly, not a copy. Both Load and btnSave_Click replace a
        /// null value with a new LuckyItem, so after either has run the handlers can read it
        /// without a null check.
        /// </summary>
        public LuckyItem item
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ea;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ea = value;
            }
        }

        /// <summary>
        /// When false, a save that passes the count check still writes the control values into item
        /// but leaves DialogResult unset, so the form stays open.
        /// </summary>
        public bool SaveAndClose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.eb;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.eb = value;
            }
        }

        /// <summary>
        /// Writes every field into item before validating. A save rejected by the count check
        /// therefore still leaves the object holding the edited values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (this.item == null)
            {
                this.item = new LuckyItem();
            }
            this.item.Title.Caption = this.tbxTitle.Text;
            this.item.PrizeName = this.tbxPrizeName.Text;
            // The count, column and row-space combos are editable, so their Text can be anything
            // typed. Text that is not a number keeps the item's current value.
            int value;
            this.item.LuckyCount = int.TryParse(this.cbxLuckyCount.Text, out value) ? value : this.item.LuckyCount;
            // Only cbxImage is a DropDownList, so its value comes from SelectedValue rather than
            // from parsing Text.
            if (this.cbxImage.SelectedValue != null)
            {
                this.item.Image.Name = this.cbxImage.SelectedValue.ToString();
            }
            this.item.ColumnCount = int.TryParse(this.cbxColumnCount.Text, out value) ? value : this.item.ColumnCount;
            this.item.RowSpace = int.TryParse(this.cbxRowSpace.Text, out value) ? value : this.item.RowSpace;
            this.item.IsShowLIUI = this.cbxIsShowLIUI.Checked;
            this.item.IsAllowRepeatGoal = this.cbxIsAllowRepeatGoal.Checked;
            // Totals winners needed by items that don't allow repeat goals. Both branches add the
            // same value when item is this.item, because they are the same object. Example: schema
            // items A (5, no repeat) and B (3, repeat allowed) give num = 5, since B is skipped.
            int num = 0;
            foreach (LuckyItem item in SchemaManager.Instance.CurrentSchema.LuckyItems)
            {
                if (!item.IsAllowRepeatGoal)
                {
                    if (object.ReferenceEquals(item, this.item))
                    {
                        num += this.item.LuckyCount;
                    }
                    else
                    {
                        num += item.LuckyCount;
                    }
                }
            }
            // A temp item's count is added on top of the loop's total. Example: continuing with A
            // = 5, a new temp item with count 4 and no repeat makes num = 9.
            if (this.item.IsTemp && !this.item.IsAllowRepeatGoal)
            {
                num += this.item.LuckyCount;
            }
            // The comparison is strict. With num = 9 the save is refused when get_all_count()
            // returns 8 and passes when it returns 9. A refused save keeps the dialog open for
            // correction.
            if (num > BLL.LuckyName.get_all_count())
            {
                MessageBox.Show(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x7F42));
            }
            else if (this.SaveAndClose)
            {
                // Setting DialogResult on a modally shown form closes it, and the caller sees OK.
                base.DialogResult = DialogResult.OK;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel is set explicitly so the caller can tell this path apart from a save, then
            // the form closes.
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LuckyItemEditForm_Load(object sender, EventArgs e)
        {
            // Must run before the item's image name is assigned to cbxImage.SelectedValue, because
            // that assignment only matches entries already bound to the list.
            this.update_images();
            List<CommonLib.Model.Dictionary> list = new List<CommonLib.Model.Dictionary>();
            // Preset counts offered in the editable combo. Any other number can still be typed,
            // and btnSave_Click parses whatever Text holds.
            foreach (int num in new int[] { 1, 2, 3, 4, 5, 10, 15, 20, 30, 50, 100 })
            {
                CommonLib.Model.Dictionary dictionary2 = new CommonLib.Model.Dictionary();
                dictionary2.Name = num.ToString();
                dictionary2.Value = num.ToString();
                list.Add(dictionary2);
            }
            this.cbxLuckyCount.DataSource = list;
            this.cbxLuckyCount.ValueMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x20C);
            this.cbxLuckyCount.DisplayMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x21A);
            if (this.item != null)
            {
                this.tbxTitle.Text = this.item.Title.Caption;
                this.tbxPrizeName.Text = this.item.PrizeName;
                // Setting Text rather than SelectedValue lets a count outside the preset list,
                // such as 7, still appear.
                this.cbxLuckyCount.Text = this.item.LuckyCount.ToString();
                if (!string.IsNullOrEmpty(this.item.Image.Name))
                {
                    this.cbxImage.SelectedValue = this.item.Image.Name;
                }
                // The no-image entry added by update_images is skipped here by loadPreview's
                // empty-name check.
                if (this.cbxImage.SelectedValue != null)
                {
                    this.loadPreview(this.cbxImage.SelectedValue.ToString());
                }
                this.cbxIsShowLIUI.Checked = this.item.IsShowLIUI;
            }
            else
            {
                // New-item path. The item is created last, so the column, row-space and
                // repeat-goal lines below can read its values. The Checked = false set above is
                // overwritten at the repeat-goal line by the new item's own IsAllowRepeatGoal.
                this.cbxLuckyCount.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x1BC);
                this.cbxIsShowLIUI.Checked = true;
                this.cbxIsAllowRepeatGoal.Checked = false;
                this.item = new LuckyItem();
            }
            List<CommonLib.Model.Dictionary> list2 = new List<CommonLib.Model.Dictionary>();
            // Column count presets run 1 to 5. Row space presets below start at 0, so no spacing
            // is a listed choice.
            foreach (int num in new int[] { 1, 2, 3, 4, 5 })
            {
                CommonLib.Model.Dictionary dictionary3 = new CommonLib.Model.Dictionary();
                dictionary3.Name = num.ToString();
                dictionary3.Value = num.ToString();
                list2.Add(dictionary3);
            }
            this.cbxColumnCount.DataSource = list2;
            this.cbxColumnCount.ValueMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x20C);
            this.cbxColumnCount.DisplayMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x21A);
            this.cbxColumnCount.Text = this.item.ColumnCount.ToString();
            // Runs on both paths, so the repeat-goal checkbox always reflects item after Load.
            this.cbxIsAllowRepeatGoal.Checked = this.item.IsAllowRepeatGoal;
            List<CommonLib.Model.Dictionary> list3 = new List<CommonLib.Model.Dictionary>();
            foreach (int num in new int[] { 0, 1, 2, 3, 4, 5 })
            {
                CommonLib.Model.Dictionary dictionary4 = new CommonLib.Model.Dictionary();
                dictionary4.Name = num.ToString();
                dictionary4.Value = num.ToString();
                list3.Add(dictionary4);
            }
            this.cbxRowSpace.DataSource = list3;
            this.cbxRowSpace.ValueMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x20C);
            this.cbxRowSpace.DisplayMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x21A);
            this.cbxRowSpace.Text = this.item.RowSpace.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbxImage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue can be null while the list is being rebound, so it is checked before
            // calling ToString.
            if (this.cbxImage.SelectedValue != null)
            {
                this.loadPreview(this.cbxImage.SelectedValue.ToString());
            }
        }

        /// <summary>
        /// Uses the same path format as btnImportImage_Click and btnDeleteImage_Click, so an
        /// imported file is found here by its name. A missing file or an empty name leaves the
        /// previous picture in pbxPreview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void loadPreview(string imageName)
        {
            if (!string.IsNullOrEmpty(imageName))
            {
                string str = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(22546), Application.StartupPath, imageName);
                if (File.Exists(str))
                {
                    this.pbxPreview.Load(str);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnTitleFont_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnTitleColor_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnLuckyItemRateFont_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnLuckyItemRateColor_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbxLuckyItemRate_CheckedChanged(object sender, EventArgs e)
        {
            LuckyItem currentItem = this.item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnLuckyItemFont_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnLuckyItemColor_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void update_images()
        {
            // The first entry has an empty Value and stands for no image. Each file found in the
            // folder follows it, with the same name used for display and value.
            List<CommonLib.Model.Dictionary> list = new List<CommonLib.Model.Dictionary>();
            CommonLib.Model.Dictionary dictionary = new CommonLib.Model.Dictionary();
            dictionary.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(21428);
            dictionary.Value = "";
            list.Add(dictionary);
            DirectoryInfo info = new DirectoryInfo(string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32612), Application.StartupPath));
            foreach (FileInfo info2 in info.GetFiles())
            {
                string fullFileName = CommonLib.IO.Path.getFullFileName(info2.Name);
                CommonLib.Model.Dictionary dictionary2 = new CommonLib.Model.Dictionary();
                dictionary2.Name = fullFileName;
                dictionary2.Value = fullFileName;
                list.Add(dictionary2);
            }
            // The handler is attached after DataSource is set, so binding the list on first load
            // doesn't trigger a preview before Load selects the item's image.
            this.cbxImage.DataSource = list;
            this.cbxImage.ValueMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x20C);
            this.cbxImage.DisplayMember = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x21A);
            this.cbxImage.SelectedIndexChanged += new EventHandler(this.cbxImage_SelectedIndexChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnImportImage_Click(object sender, EventArgs e)
        {
            // A cancelled dialog changes nothing.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32664);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string fullFileName = CommonLib.IO.Path.getFullFileName(dialog.FileName);
                    string destFileName = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(22546), Application.StartupPath, fullFileName);
                    Size imageSize = CommonLib.Image.ImageHelper.getImageSize(dialog.FileName);
                    // Images wider or taller than 1024 px are scaled through ImageHelper.Zoom into
                    // the destination. Others are copied unchanged, overwriting a file of the same
                    // name. Example: 2000×800 is zoomed, while 1024×1024 is copied because the
                    // test is strictly greater.
                    if ((imageSize.Width > 0x400) || (imageSize.Height > 0x400))
                    {
                        CommonLib.Image.ImageHelper.Zoom(dialog.FileName, destFileName, 0x400, 0);
                    }
                    else
                    {
                        File.Copy(dialog.FileName, destFileName, true);
                    }
                    // The list is rebuilt so the new file appears in cbxImage.
                    this.update_images();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDeleteImage_Click(object sender, EventArgs e)
        {
            // Deletes the file named by the selected entry, using the same path pattern as
            // loadPreview, then rebuilds the list so the entry disappears.
            string path = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(22546), Application.StartupPath, this.cbxImage.SelectedValue.ToString());
            File.Delete(path);
            this.update_images();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void label9_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbxRowSpace_TextChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbxLuckyCount_TextChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbxGroupCount_TextChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbxLuckyItemUnit_TextChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnLuckNameColor_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbxShowIndex_CheckedChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnNameFont_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbxIsUseCustomNameFont_CheckedChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LuckyItemEditForm_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LuckyItemEditForm_KeyDown(object sender, KeyEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void label3_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tabPage1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets Form release its own controls
        /// and handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls between SuspendLayout and ResumeLayout, and wires
        /// btnSave_Click, btnClose_Click, Load and image import. cbxImage is a DropDownList, while
        /// the count, column and row-space combos keep the default editable style, so typed text
        /// reaches btnSave_Click's TryParse calls. KeyPreview is on, so the form's key handlers see
        /// keystrokes before child controls do.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.fontDialog1 = new FontDialog();
            this.colorDialog1 = new ColorDialog();
            this.cbxLuckyCount = new ComboBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label8 = new Label();
            this.cbxIsAllowRepeatGoal = new CheckBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.btnImportImage = new Button();
            this.cbxImage = new ComboBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.pbxPreview = new PictureBox();
            this.label6 = new Label();
            this.tbxTitle = new TextBox();
            this.tbxPrizeName = new TextBox();
            this.cbxIsShowLIUI = new CheckBox();
            this.cbxRowSpace = new ComboBox();
            this.cbxColumnCount = new ComboBox();
            this.label23 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize) this.pbxPreview).BeginInit();
            base.SuspendLayout();
            this.btnSave.Location = new Point(0x17B, 0xD6);
            this.btnSave.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(156);
            this.btnSave.Size = new Size(0x4B, 0x17);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(18666);
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Location = new Point(460, 0xD6);
            this.btnClose.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0xB6);
            this.btnClose.Size = new Size(0x4B, 0x17);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0xCA);
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.cbxLuckyCount.FormattingEnabled = true;
            this.cbxLuckyCount.Location = new Point(0x35, 0x22);
            this.cbxLuckyCount.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32712);
            this.cbxLuckyCount.Size = new Size(0x3D, 20);
            this.cbxLuckyCount.TabIndex = 0x16;
            this.cbxLuckyCount.TextChanged += new EventHandler(this.cbxLuckyCount_TextChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(120, 0x25);
            this.label2.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x11A);
            this.label2.Size = new Size(0x11, 12);
            this.label2.TabIndex = 0x12;
            this.label2.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32742);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 0x25);
            this.label3.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0xD2);
            this.label3.Size = new Size(0x29, 12);
            this.label3.TabIndex = 0x13;
            this.label3.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32748);
            this.label3.Click += new EventHandler(this.label3_Click);
            this.label8.AutoSize = true;
            this.label8.Location = new Point(0x23, 0x3e);
            this.label8.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(16798);
            this.label8.Size = new Size(0x11, 12);
            this.label8.TabIndex = 0x1d;
            this.label8.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32758);
            this.cbxIsAllowRepeatGoal.AutoSize = true;
            this.cbxIsAllowRepeatGoal.Location = new Point(0x35, 0x6f);
            this.cbxIsAllowRepeatGoal.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32764);
            this.cbxIsAllowRepeatGoal.Size = new Size(0x60, 0x10);
            this.cbxIsAllowRepeatGoal.TabIndex = 26;
            this.cbxIsAllowRepeatGoal.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32808);
            this.cbxIsAllowRepeatGoal.UseVisualStyleBackColor = true;
            this.cbxIsAllowRepeatGoal.CheckedChanged += new EventHandler(this.cbxLuckyItemRate_CheckedChanged);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new Point(12, 4);
            this.tabControl1.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x3F82);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(0x20B, 0xCC);
            this.tabControl1.TabIndex = 0x2a;
            this.tabPage1.Controls.Add(this.btnImportImage);
            this.tabPage1.Controls.Add(this.cbxImage);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.pbxPreview);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.tbxTitle);
            this.tabPage1.Controls.Add(this.tbxPrizeName);
            this.tabPage1.Controls.Add(this.cbxIsShowLIUI);
            this.tabPage1.Controls.Add(this.cbxRowSpace);
            this.tabPage1.Controls.Add(this.cbxColumnCount);
            this.tabPage1.Controls.Add(this.cbxIsAllowRepeatGoal);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cbxLuckyCount);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Location = new Point(4, 0x16);
            this.tabPage1.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(16284);
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(0x203, 0xB2);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(23480);
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Click += new EventHandler(this.tabPage1_Click);
            this.btnImportImage.Location = new Point(0x1C6, 0x4a);
            this.btnImportImage.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32824);
            this.btnImportImage.Size = new Size(0x36, 0x17);
            this.btnImportImage.TabIndex = 60;
            this.btnImportImage.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(23722);
            this.btnImportImage.Click += new EventHandler(this.btnImportImage_Click);
            this.btnImportImage.UseVisualStyleBackColor = true;
            this.cbxImage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxImage.FormattingEnabled = true;
            this.cbxImage.Location = new Point(320, 0x4c);
            this.cbxImage.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32856);
            this.cbxImage.Size = new Size(0x80, 20);
            this.cbxImage.TabIndex = 0x3f;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(8, 13);
            this.label4.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x148);
            this.label4.Size = new Size(0x29, 12);
            this.label4.TabIndex = 0x3d;
            this.label4.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32876);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x100, 0x4f);
            this.label5.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x2352);
            this.label5.Size = new Size(0x29, 12);
            this.label5.TabIndex = 0x3d;
            this.label5.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32886);
            this.pbxPreview.Location = new Point(320, 0x66);
            this.pbxPreview.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32896);
            this.pbxPreview.Size = new Size(0x52, 0x44);
            this.pbxPreview.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbxPreview.TabIndex = 0x40;
            this.pbxPreview.TabStop = false;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0xfb, 0x6a);
            this.label6.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(20028);
            this.label6.Size = new Size(0x3b, 12);
            this.label6.TabIndex = 0x3e;
            this.label6.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32920);
            this.tbxTitle.Location = new Point(0x35, 6);
            this.tbxTitle.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(20898);
            this.tbxTitle.Size = new Size(160, 0x15);
            this.tbxTitle.TabIndex = 0x42;
            this.tbxPrizeName.Location = new Point(0xfe, 0x21);
            this.tbxPrizeName.Multiline = true;
            this.tbxPrizeName.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32938);
            this.tbxPrizeName.Size = new Size(0xff, 0x27);
            this.tbxPrizeName.TabIndex = 0x42;
            this.cbxIsShowLIUI.AutoSize = true;
            this.cbxIsShowLIUI.Location = new Point(0xfd, 8);
            this.cbxIsShowLIUI.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32966);
            this.cbxIsShowLIUI.Size = new Size(0x48, 0x10);
            this.cbxIsShowLIUI.TabIndex = 0x3b;
            this.cbxIsShowLIUI.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32996);
            this.cbxIsShowLIUI.UseVisualStyleBackColor = true;
            this.cbxRowSpace.FormattingEnabled = true;
            this.cbxRowSpace.Location = new Point(0x35, 0x55);
            this.cbxRowSpace.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(33008);
            this.cbxRowSpace.Size = new Size(0x3d, 20);
            this.cbxRowSpace.TabIndex = 31;
            this.cbxColumnCount.FormattingEnabled = true;
            this.cbxColumnCount.Location = new Point(0x35, 0x3b);
            this.cbxColumnCount.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(33034);
            this.cbxColumnCount.Size = new Size(0x3d, 20);
            this.cbxColumnCount.TabIndex = 31;
            this.label23.AutoSize = true;
            this.label23.Location = new Point(120, 0x3e);
            this.label23.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9024);
            this.label23.Size = new Size(0x29, 12);
            this.label23.TabIndex = 32;
            this.label23.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(33066);
            this.label9.AutoSize = true;
            this.label9.Location = new Point(0x16, 0x57);
            this.label9.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(16702);
            this.label9.Size = new Size(0x1d, 12);
            this.label9.TabIndex = 0x34;
            this.label9.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(0x7148);
            this.label10.AutoSize = true;
            this.label10.Location = new Point(120, 0x56);
            this.label10.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9976);
            this.label10.Size = new Size(0x1d, 12);
            this.label10.TabIndex = 32;
            this.label10.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(32430);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x223, 0xf3);
            base.Controls.Add(this.tabControl1);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnSave);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(33076);
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(33114);
            base.Load += new EventHandler(this.LuckyItemEditForm_Load);
            base.KeyDown += new KeyEventHandler(this.LuckyItemEditForm_KeyDown);
            base.KeyPress += new KeyPressEventHandler(this.LuckyItemEditForm_KeyPress);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((ISupportInitialize) this.pbxPreview).EndInit();
            base.ResumeLayout(false);
        }
    }
}
