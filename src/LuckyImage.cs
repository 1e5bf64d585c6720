/*
 * Names an image or sound file along with its layout, and persists both, with the layout as a
 * child Layout element.
 */
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 图片(或声音)文件,Name为程序目录下的文件名
    /// </summary>
    public class LuckyImage
    {
        public string Name { get; set; }
        public LuckyLayout Layout { get; set; }

        //已经加载的图片,由UI.Controller加载,Schema.clear_resource释放
        internal System.Drawing.Image picture;

        public LuckyImage()
        {
            // The defaults give an empty name and a visible layout, which is also what loading
            // yields when the node is missing.
            Name = "";
            Layout = new LuckyLayout();
        }

        public static LuckyImage LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyImage image = new LuckyImage();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node != null)
            {
                // An absent Name attribute gives "", which NewResultScene treats as no image.
                image.Name = Xml.ReadStringAttributeValue(node, "Name", "");
                image.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            }
            return image;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteStringAttributeValue(document, node, "Name", Name);
            node.AppendChild(Layout.SaveToXml(document, "Layout"));
            return node;
        }
    }
}
