/*
 * Describes one extra result column. Its display options load from and save to XML attributes, and
 * getGoalText picks the winner's text by the column number given at construction.
 */
using System.Xml;
using Obremex.CommonLib.IO;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 扩展列:第n个扩展列显示中奖人的Coln
    /// </summary>
    public class ExtendColumn
    {
        /// <summary>
        /// A 1-based column number from 1 to 10. It is not stored in the XML, so the caller
        /// supplies it on load.
        /// </summary>
        private int col;

        public bool IsShow { get; set; }
        public string Name { get; set; }
        public int Width { get; set; }
        public string Alignment { get; set; }

        public ExtendColumn(int col)
        {
            this.col = col;
        }

        public string getGoalText(Goal goal)
        {
            // Column 1 reads Cols[0]; a number outside 1 to 10 throws an index error.
            return goal.Cols[col - 1];
        }

        public static ExtendColumn LoadFromXml(XmlNode node, int col)
        {
            ExtendColumn column = new ExtendColumn(col);
            // Missing attributes default to hidden, no name, width 100 and centre alignment.
            column.IsShow = Xml.ReadBoolAttributeValue(node, "IsShow", false);
            column.Name = Xml.ReadStringAttributeValue(node, "Name", "");
            column.Width = Xml.ReadIntAttributeValue(node, "Width", 100);
            column.Alignment = Xml.ReadStringAttributeValue(node, "Alignment", "center");
            return column;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteBoolAttributeValue(document, node, "IsShow", IsShow);
            Xml.WriteStringAttributeValue(document, node, "Name", Name);
            Xml.WriteIntAttributeValue(document, node, "Width", Width);
            Xml.WriteStringAttributeValue(document, node, "Alignment", Alignment);
            return node;
        }
    }
}
