/*
 * Dialog that edits whether the current schema's subtitle scrolls. Each checkbox change is written
 * straight into Global.CurSchema.SubTitle, and Apply only persists the schema. Closing without
 * Apply leaves the changed value in memory but unsaved.
 */
using System;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    public partial class SubTitleEffectForm : Form
    {
        public SubTitleEffectForm()
        {
            InitializeComponent();
        }

        private void SubTitleEffectForm_Load(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged, which writes the same value back.
            this.cbxSubTitleIsScroll.Checked = Global.CurSchema.SubTitle.IsScroll;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Global.CurSchema.Save();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cbxSubTitleIsScroll_CheckedChanged(object sender, EventArgs e)
        {
            Global.CurSchema.SubTitle.IsScroll = this.cbxSubTitleIsScroll.Checked;
        }
    }
}
