/*
 * Holds a LuckyItem and a float scale behind plain properties that store any value without checks.
 */
namespace Obremex.LuckyDraw
{
    public class LuckyItemSort
    {
        LuckyItem luckyItem;
        float scale;

        /// <summary>
        /// 当前设置
        /// </summary>
        public LuckyItem LI { get { return luckyItem; } set { luckyItem = value; } }
        /// <summary>
        /// 效果偏移
        /// </summary>
        public float Scale { get { return scale; } set { scale = value; } }

        /// <summary>
        /// Leaves LI null and Scale at zero until callers assign them.
        /// </summary>
        public LuckyItemSort()
        {
        }
    }
}
