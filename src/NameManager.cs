/*
 * Forwards name-list operations to BLL.LuckyName: Reload empties its cache, and RunNameNoGoalCount
 * asks it afresh on each access for the count of names without a goal.
 */
using Obremex.LuckyDraw.BLL;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 名单管理
    /// </summary>
    public class NameManager
    {
        /// <summary>
        /// 重新加载名单,清空名单缓存
        /// </summary>
        public static void Reload()
        {
            LuckyName.ClearCahce();
        }

        /// <summary>
        /// 还没有任何中奖记录(含预生成)的人数
        /// </summary>
        public static int RunNameNoGoalCount
        {
            get { return LuckyName.get_nogoal_count(true); }
        }
    }
}
