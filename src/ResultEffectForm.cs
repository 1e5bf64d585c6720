/*
 * A dialog that edits the display settings of the LuckyResultArea handed to its constructor. Load
 * copies the area's two flags and three integers into checkboxes and text boxes. Apply writes them
 * back, saves the current schema and resets the result through SchemaManager. Close only closes
 * the window, so nothing changes unless Apply was clicked first.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obremex.CommonLib;

namespace Obremex.LuckyDraw
{
    public class ResultEffectForm : Form
    {
        public LuckyResultArea resultArea;

        private System.ComponentModel.IContainer components;
        private Button btnClose;
        private Button btnApply;
        private TextBox tbxSpaceResultCaptionName;
        private TextBox tbxResultHeight;
        private TextBox tbxSpaceResultName;
        private Label label35;
        private Label label11;
        private Label label26;
        private Label label34;
        private Label label12;
        private Label label33;
        private CheckBox cbxIsShowTitle;
        private CheckBox cbxIsShowAlpha;

        public ResultEffectForm(LuckyResultArea ra)
        {
            resultArea = ra;
            // The Load handler wired up here reads resultArea, so the area must be stored before
            // the form is shown.
            InitializeComponent();
        
        }
        private void ResultEffectForm_Load(object sender, EventArgs e)
        {
            this.cbxIsShowTitle.Checked = resultArea.IsShowCaption;
            this.cbxIsShowAlpha.Checked = resultArea.IsShowAlpha;
            this.tbxSpaceResultCaptionName.Text = resultArea.SpaceCaptionName.ToString();
            this.tbxSpaceResultName.Text = resultArea.SpaceName.ToString();
            // The integers show as plain digits, so a PictureHeight of 120 appears as "120".
            this.tbxResultHeight.Text = resultArea.PictureHeight.ToString();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            resultArea.IsShowCaption = this.cbxIsShowTitle.Checked;
            resultArea.IsShowAlpha = this.cbxIsShowAlpha.Checked;
            // Empty, non-numeric or out-of-range text keeps the area's current value.
            int value;
            resultArea.SpaceCaptionName = int.TryParse(this.tbxSpaceResultCaptionName.Text, out value) ? value : resultArea.SpaceCaptionName;
            resultArea.SpaceName = int.TryParse(this.tbxSpaceResultName.Text, out value) ? value : resultArea.SpaceName;
            resultArea.PictureHeight = int.TryParse(this.tbxResultHeight.Text, out value) ? value : resultArea.PictureHeight;

            // The save comes after all five writes, so the stored schema holds the new values
            // before the result is reset.
            Global.CurSchema.Save();
            SchemaManager.Instance.CurrentSchema.ResetResult(true);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cbxSubTitleIsScroll_CheckedChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls into a fixed-size, non-maximizable window centred on screen and
        /// wires the Apply, Close and Load handlers. SuspendLayout and ResumeLayout batch the
        /// layout work while the controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.btnApply = new Button();
            this.tbxSpaceResultCaptionName = new TextBox();
            this.tbxResultHeight = new TextBox();
            this.tbxSpaceResultName = new TextBox();
            this.label35 = new Label();
            this.label11 = new Label();
            this.label26 = new Label();
            this.label34 = new Label();
            this.label12 = new Label();
            this.label33 = new Label();
            this.cbxIsShowTitle = new CheckBox();
            this.cbxIsShowAlpha = new CheckBox();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(280, 92);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(199, 92);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // tbxSpaceResultCaptionName
            // 
            this.tbxSpaceResultCaptionName.Location = new Point(277, 15);
            this.tbxSpaceResultCaptionName.Name = "tbxSpaceResultCaptionName";
            this.tbxSpaceResultCaptionName.Size = new Size(40, 21);
            this.tbxSpaceResultCaptionName.TabIndex = 56;
            this.tbxSpaceResultCaptionName.TextAlign = HorizontalAlignment.Center;
            // 
            // tbxResultHeight
            // 
            this.tbxResultHeight.Location = new Point(278, 53);
            this.tbxResultHeight.Name = "tbxResultHeight";
            this.tbxResultHeight.Size = new Size(40, 21);
            this.tbxResultHeight.TabIndex = 57;
            this.tbxResultHeight.TextAlign = HorizontalAlignment.Center;
            // 
            // tbxSpaceResultName
            // 
            this.tbxSpaceResultName.Location = new Point(94, 15);
            this.tbxSpaceResultName.Name = "tbxSpaceResultName";
            this.tbxSpaceResultName.Size = new Size(40, 21);
            this.tbxSpaceResultName.TabIndex = 58;
            this.tbxSpaceResultName.TextAlign = HorizontalAlignment.Center;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new Point(181, 20);
            this.label35.Name = "label35";
            this.label35.Size = new Size(101, 12);
            this.label35.TabIndex = 51;
            this.label35.Text = "";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(217, 58);
            this.label11.Name = "label11";
            this.label11.Size = new Size(65, 12);
            this.label11.TabIndex = 52;
            this.label11.Text = "";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(20, 20);
            this.label26.Name = "label26";
            this.label26.Size = new Size(77, 12);
            this.label26.TabIndex = 50;
            this.label26.Text = "";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new Point(323, 20);
            this.label34.Name = "label34";
            this.label34.Size = new Size(29, 12);
            this.label34.TabIndex = 53;
            this.label34.Text = "";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(324, 58);
            this.label12.Name = "label12";
            this.label12.Size = new Size(29, 12);
            this.label12.TabIndex = 54;
            this.label12.Text = "";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new Point(140, 20);
            this.label33.Name = "label33";
            this.label33.Size = new Size(29, 12);
            this.label33.TabIndex = 55;
            this.label33.Text = "";
            // 
            // cbxIsShowTitle
            // 
            this.cbxIsShowTitle.AutoSize = true;
            this.cbxIsShowTitle.Location = new Point(22, 40);
            this.cbxIsShowTitle.Name = "cbxIsShowTitle";
            this.cbxIsShowTitle.Size = new Size(96, 16);
            this.cbxIsShowTitle.TabIndex = 59;
            this.cbxIsShowTitle.Text = "";
            this.cbxIsShowTitle.UseVisualStyleBackColor = true;
            // 
            // cbxIsShowAlpha
            // 
            this.cbxIsShowAlpha.AutoSize = true;
            this.cbxIsShowAlpha.Location = new Point(22, 62);
            this.cbxIsShowAlpha.Name = "cbxIsShowAlpha";
            this.cbxIsShowAlpha.Size = new Size(108, 16);
            this.cbxIsShowAlpha.TabIndex = 59;
            this.cbxIsShowAlpha.Text = "";
            this.cbxIsShowAlpha.UseVisualStyleBackColor = true;
            // 
            // ResultEffectForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(367, 127);
            this.Controls.Add(this.cbxIsShowAlpha);
            this.Controls.Add(this.cbxIsShowTitle);
            this.Controls.Add(this.tbxSpaceResultCaptionName);
            this.Controls.Add(this.tbxResultHeight);
            this.Controls.Add(this.tbxSpaceResultName);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ResultEffectForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new EventHandler(this.ResultEffectForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
