/*
 * Keeps a font's colour, family, size and style, and reads and writes them as XML attributes.
 * Colour is stored as an ARGB integer and size in invariant culture, so the file reads the same
 * under any locale.
 */
using System.Drawing;
using System.Globalization;
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 字体设置,颜色以ARGB整数保存
    /// </summary>
    public class LuckyFont
    {
        public Color Color { get; set; }
        public string Family { get; set; }
        public float Size { get; set; }
        public FontStyle Style { get; set; }
        /// <summary>
        /// Also typed as FontStyle; it is read and written separately from Style.
        /// </summary>
        public FontStyle Weight { get; set; }

        /// <summary>
        /// 没有该节点时使用默认字体
        /// </summary>
        public static LuckyFont LoadFromXml(XmlNode parentNode, string name)
        {
            // These defaults apply when the node is missing: white, 微软雅黑, size 24, with Style and
            // Weight left at FontStyle.Regular.
            LuckyFont font = new LuckyFont() { Color = Color.White, Family = "微软雅黑", Size = 24f };
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node != null)
            {
                font.Color = Color.FromArgb(Xml.ReadIntAttributeValue(node, "Color", font.Color.ToArgb()));
                font.Family = Xml.ReadStringAttributeValue(node, "Family", font.Family);
                // A missing Size falls back to the text "24", but a non-numeric value makes
                // float.Parse throw.
                font.Size = float.Parse(Xml.ReadStringAttributeValue(node, "Size", "24"), CultureInfo.InvariantCulture);
                font.Style = Xml.ReadStringAttributeValue(node, "Style", "").ToFontStyle();
                font.Weight = Xml.ReadStringAttributeValue(node, "Weight", "").ToFontWeight();
            }
            return font;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteIntAttributeValue(document, node, "Color", Color.ToArgb());
            Xml.WriteStringAttributeValue(document, node, "Family", Family);
            Xml.WriteStringAttributeValue(document, node, "Size", Size.ToString(CultureInfo.InvariantCulture));
            // Enum names are written, such as "Bold, Italic", and the load side passes them to
            // ToFontStyle.
            Xml.WriteStringAttributeValue(document, node, "Style", Style.ToString());
            Xml.WriteStringAttributeValue(document, node, "Weight", Weight.ToString());
            return node;
        }
    }
}
