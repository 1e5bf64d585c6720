/*
 * Positions one screen area: the computed RectAuto combined with the user's offsets gives RectOwn,
 * where the area is drawn and outlined in design mode. Only IsShow and the two offsets are saved
 * to XML; the rectangles and the dragging flag live only in memory.
 */
using System.Drawing;
using System.Xml;
using Obremex.CommonLib.IO;
using Obremex.LuckyDraw.Const;
using Obremex.LuckyDraw.UI.drawer;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 区域布局:RectAuto由布局计算得出,RectOwn再加上偏移,RectOccupy为该区域占用的范围
    /// </summary>
    public class LuckyLayout
    {
        public bool IsShow { get; set; }
        public int XOffset { get; set; }
        public int YOffset { get; set; }
        public Rectangle RectAuto { get; set; }
        public Rectangle RectOccupy { get; set; }
        public bool IsDraging { get; set; }

        public Rectangle RectOwn
        {
            // Computed on each read from RectAuto and the offsets through AddXY, so it follows
            // later changes to either.
            get { return RectAuto.AddXY(XOffset, YOffset); }
        }

        public LuckyLayout()
        {
            IsShow = true;
        }

        public void DrawDragLines()
        {
            // Outlines RectOwn in the design-mode border colour on the cache scene.
            UI.Manager.Instance.Controller.DrawRectangle(ColorDefine.Rectangle, RectOwn, false, GdiScence.Cache);
        }

        public static LuckyLayout LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyLayout layout = new LuckyLayout();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node != null)
            {
                // IsShow defaults to true both here and in the constructor, so a missing attribute
                // or node leaves the area visible.
                layout.IsShow = Xml.ReadBoolAttributeValue(node, "IsShow", true);
                layout.XOffset = Xml.ReadIntAttributeValue(node, "XOffset", 0);
                layout.YOffset = Xml.ReadIntAttributeValue(node, "YOffset", 0);
            }
            return layout;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteBoolAttributeValue(document, node, "IsShow", IsShow);
            Xml.WriteIntAttributeValue(document, node, "XOffset", XOffset);
            Xml.WriteIntAttributeValue(document, node, "YOffset", YOffset);
            return node;
        }
    }
}
