/*
 * Holds a caption with its font, layout and display switches, and reads and writes them as one XML
 * element with Font and Layout children. Loading always returns a complete object, falling back to
 * defaults for any missing node or attribute.
 */
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 标题:奖项的标题,以及方案的标题、副标题、奖项标题区和滚动区共用的设置
    /// </summary>
    public class LuckyTitle
    {
        public string Caption { get; set; }
        public LuckyFont Font { get; set; }
        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// 副标题横向滚动
        /// </summary>
        public bool IsScroll { get; set; }
        public bool IsShowTotalCount { get; set; }
        public bool IsShowGroupName { get; set; }
        public bool IsShowRangeIndex { get; set; }

        public LuckyTitle()
        {
            Caption = "";
            // Font stays null until it is set or loaded, which is why SaveToXml checks it.
            Layout = new LuckyLayout();
        }

        public LuckyTitle Clone()
        {
            // MemberwiseClone shares the Font object with the original, so changing the clone's
            // font changes both. Layout gets a new object that copies only IsShow and the offsets,
            // leaving its rectangles empty.
            LuckyTitle title = (LuckyTitle)MemberwiseClone();
            title.Layout = new LuckyLayout() { IsShow = Layout.IsShow, XOffset = Layout.XOffset, YOffset = Layout.YOffset };
            return title;
        }

        /// <summary>
        /// 没有该节点时按空节点读取,各项取默认值
        /// </summary>
        public static LuckyTitle LoadFromXml(XmlNode parentNode, string name)
        {
            // A missing node is replaced by a new, unattached element of the same name. Every read
            // below then falls to its default, and Font comes back as the default font.
            XmlNode node = parentNode.SelectSingleNode(name) ?? parentNode.OwnerDocument.CreateElement(name);
            LuckyTitle title = new LuckyTitle();
            title.Caption = Xml.ReadStringAttributeValue(node, "Caption", "");
            title.Font = LuckyFont.LoadFromXml(node, "Font");
            title.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            title.IsScroll = Xml.ReadBoolAttributeValue(node, "IsScroll", false);
            // IsShowTotalCount is the only switch that defaults to true.
            title.IsShowTotalCount = Xml.ReadBoolAttributeValue(node, "IsShowTotalCount", true);
            title.IsShowGroupName = Xml.ReadBoolAttributeValue(node, "IsShowGroupName", false);
            title.IsShowRangeIndex = Xml.ReadBoolAttributeValue(node, "IsShowRangeIndex", false);
            return title;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteStringAttributeValue(document, node, "Caption", Caption);
            if (Font != null)
            {
                node.AppendChild(Font.SaveToXml(document, "Font"));
            }
            node.AppendChild(Layout.SaveToXml(document, "Layout"));
            Xml.WriteBoolAttributeValue(document, node, "IsScroll", IsScroll);
            Xml.WriteBoolAttributeValue(document, node, "IsShowTotalCount", IsShowTotalCount);
            Xml.WriteBoolAttributeValue(document, node, "IsShowGroupName", IsShowGroupName);
            Xml.WriteBoolAttributeValue(document, node, "IsShowRangeIndex", IsShowRangeIndex);
            return node;
        }
    }
}
