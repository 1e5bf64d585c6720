/*
 * Turns queued draw results into printer jobs. Producers add PrintEntity items to the queue on the
 * shared Instance. Run empties that queue, building one list of text lines per entity and passing
 * it to Printer.Print.
 */
using System.Collections.Generic;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 打印队列,由界面线程的定时器送到打印机
    /// </summary>
    public class PrintManager
    {
        public static PrintManager Instance = new PrintManager();

        public SmartCache<PrintEntity> caches = new SmartCache<PrintEntity>();

        public void Run()
        {
            PrintEntity item;
            while ((item = caches.Dequeue()) != null)
            {
                List<string> lines = new List<string>() { item.li.Title.Caption };
                foreach (Goal goal in item.goals)
                {
                    // Each goal adds one line with its index and its shown number, separated by a
                    // space; for example, index 3 and number 0127 give "3 0127". An entity with no
                    // goals prints only the title line.
                    lines.Add(string.Format("{0} {1}", goal.Index, goal.ShowNumber));
                }
                Printer.Print(lines);
            }
        }
    }

    public class PrintEntity
    {
        public List<Goal> goals = new List<Goal>();
        public LuckyItem li;
    }
}
