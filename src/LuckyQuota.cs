/*
 * Pairs a group name with a count for that group's quota.
 */
namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 分组配额
    /// </summary>
    public class LuckyQuota
    {
        public string GroupName { get; set; }
        public int Count { get; set; }
    }
}
