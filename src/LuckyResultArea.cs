/*
 * Holds the display settings for the draw result area and round-trips them through an XML element.
 * The settings are the caption and name fonts, the layout, visibility flags, spacings and picture
 * height. LoadFromXml builds an instance from a named child node, or fills in fixed defaults when
 * that node is absent. SaveToXml writes the same element shape back. Both fonts are stored as
 * "Font" elements, so the caption-then-name order on save must match the first-then-second order
 * on load.
 */
using System.Drawing;
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    public class LuckyResultArea : DragObject
    {
        public LuckyFont CaptionFont { get; set; }
        public LuckyFont NameFont { get; set; }
        public LuckyLayout Layout { get; set; }

        public bool IsShowCaption { get; set; }
        public bool IsShowAlpha { get; set; }
        public int SpaceCaptionName { get; set; }
        public int SpaceName { get; set; }

        /// <summary>
        /// 显示图片的高度
        /// </summary>
        public int PictureHeight { get; set; }

        public LuckyResultArea()
        {
            // Layout is created here because the missing-node branch of LoadFromXml never sets it.
            // The fonts stay null, so SaveToXml fails on an instance made only through this
            // constructor.
            Layout = new LuckyLayout();
        }

        public static LuckyResultArea LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyResultArea la = new LuckyResultArea();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node == null)
            {
                // These whole-node defaults differ from the attribute fallbacks below, for example
                // PictureHeight 100 against 180. The fallbacks apply only when the node exists but
                // an attribute is missing.
                la.CaptionFont = new LuckyFont() { Color = Color.Yellow, Family = "微软黑体", Size = 36f, Style = FontStyle.Regular, Weight = FontStyle.Regular };
                la.NameFont = new LuckyFont() { Color = Color.Yellow, Family = "微软黑体", Size = 24f, Style = FontStyle.Regular, Weight = FontStyle.Regular };
                la.IsShowCaption = true;
                la.IsShowAlpha = false;
                la.SpaceCaptionName = 10;
                la.SpaceName = 5;
                la.PictureHeight = 100;
            }
            else
            {
                la.CaptionFont = LuckyFont.LoadFromXml(node, "Font");
                // SaveToXml writes the name font as the second Font element.
                la.NameFont = LuckyFont.LoadFromXml(node, "Font[2]");
                la.Layout = LuckyLayout.LoadFromXml(node, "Layout");

                la.IsShowCaption = Xml.ReadBoolAttributeValue(node, "IsShowCaption", true);
                la.IsShowAlpha = Xml.ReadBoolAttributeValue(node, "IsShowAlpha", false);
                la.SpaceCaptionName = Xml.ReadIntAttributeValue(node, "SpaceCaptionName", 50);
                la.SpaceName = Xml.ReadIntAttributeValue(node, "SpaceName", 10);
                la.PictureHeight = Xml.ReadIntAttributeValue(node, "PictureHeight", 180);
            }
            return la;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            // The caption font must be appended before the name font, because LoadFromXml reads
            // them by position.
            XmlNode childNode = this.CaptionFont.SaveToXml(document, "Font");
            node.AppendChild(childNode);
            XmlNode childNode2 = this.NameFont.SaveToXml(document, "Font");
            node.AppendChild(childNode2);
            XmlNode childNode3 = this.Layout.SaveToXml(document, "Layout");
            node.AppendChild(childNode3);

            // These attribute names must stay identical to the keys read in LoadFromXml.
            Xml.WriteBoolAttributeValue(document, node, "IsShowCaption", this.IsShowCaption);
            Xml.WriteBoolAttributeValue(document, node, "IsShowAlpha", this.IsShowAlpha);
            Xml.WriteIntAttributeValue(document, node, "SpaceCaptionName", this.SpaceCaptionName);
            Xml.WriteIntAttributeValue(document, node, "SpaceName", this.SpaceName);
            Xml.WriteIntAttributeValue(document, node, "PictureHeight", this.PictureHeight);
            return node;
        }
    }
}
