/*
 * String values stored in settings for true, false and the two print modes, plus the colour used
 * for area borders in design mode.
 */
using System.Drawing;

namespace Obremex.LuckyDraw.Const
{
    public class ConstDefine
    {
        public const string TRUE = "true";
        public const string FLASE = "false";

        //打印设置的值:抽奖后打印,滚动停止后打印
        public const string ENABLE = "1";
        public const string AFTER_SCROLL = "2";
    }

    public class ColorDefine
    {
        //设计模式下的区域边框
        public static Color Rectangle = Color.Red;
    }
}
