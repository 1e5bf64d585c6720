/*
 * Collects the winners of one prize item; NewResultScene draws them in list order.
 */
using System.Collections.Generic;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 一个奖项的中奖结果,写入cache.tmp
    /// </summary>
    public class LuckyResult
    {
        public LuckyItem LuckyItem { get; set; }

        public List<Goal> LuckyMans { get; set; }

        public LuckyResult()
        {
            // Starts with an empty list so the Add methods need no null check.
            LuckyMans = new List<Goal>();
        }

        public void AddLuckyName(Goal goal)
        {
            LuckyMans.Add(goal);
        }

        public void AddLuckyNames(List<Goal> goals)
        {
            LuckyMans.AddRange(goals);
        }
    }
}
