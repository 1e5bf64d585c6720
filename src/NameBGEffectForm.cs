/*
 * Edits the background overlay of the current schema: an enable checkbox, an alpha level and a
 * base colour. Load fills the controls from the schema. Apply clamps the alpha, merges it into the
 * stored colour, saves and closes. Picking a colour writes it to the schema at once, but only
 * Apply calls Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obremex.CommonLib.Util;
using Obremex.CommonLib.App;
using System.Drawing.Imaging;

namespace Obremex.LuckyDraw
{
    public partial class NameBGEffectForm : Form
    {
        public NameBGEffectForm()
        {
            InitializeComponent();
        }

        private void NameEffectForm_Load(object sender, EventArgs e)
        {
            cbxIsShowAlpha.Checked = Global.CurSchema.BGEffect.IsShowBGAlpha;
            tbxShowBGAlpha.Text = Global.CurSchema.BGEffect.BGColor.A.ToString(); 
            

            // This runs after the earlier assignment from Global.CurSchema, so the checkbox ends
            // up showing SchemaManager's current schema.
            cbxIsShowAlpha.Checked = SchemaManager.Instance.CurrentSchema.BGEffect.IsShowBGAlpha;
        }

        /// <summary>
        /// Text that fails to parse falls back to 128, and the result is clamped to 0..255, so
        /// "300" becomes 255, "-5" becomes 0 and "abc" becomes 128. FromArgb keeps the existing RGB
        /// values and replaces only the alpha.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            Global.CurSchema.BGEffect.IsShowBGAlpha = cbxIsShowAlpha.Checked;
            int alpha = 128;
            if (!int.TryParse(tbxShowBGAlpha.Text, out alpha))
            {
                alpha = 128;
            }
            alpha = Math.Max(0, Math.Min(255, alpha));
            Global.CurSchema.BGEffect.BGColor = Color.FromArgb(alpha,Global.CurSchema.BGEffect.BGColor);
            Global.CurSchema.Save();
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSelectColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = Global.CurSchema.BGEffect.BGColor;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Global.CurSchema.BGEffect.BGColor = dlg.Color;
                }
            }
        }
    }
}
