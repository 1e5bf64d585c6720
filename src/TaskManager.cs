/*
 * Drains queued draw results after Action requests a save. Each result's winners are marked as won
 * and written in one batch, then handed to SchemaManager to build the displayed result. lock_list
 * is held only around each dequeue, so the database work runs outside the lock.
 */
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Enumeration;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 摇号线程产生的结果,由界面线程的定时器保存
    /// </summary>
    public class TaskManager
    {
        public static TaskManager Instance = new TaskManager();

        public object lock_list = new object();
        public SmartCache<LuckyResult> results = new SmartCache<LuckyResult>();
        public TaskAction Action = TaskAction.None;

        public void Run()
        {
            if (Action != TaskAction.SaveResult)
            {
                return;
            }
            // The flag is cleared before draining. A request set while the loop runs therefore
            // triggers another pass on a later call instead of being lost.
            Action = TaskAction.None;

            while (true)
            {
                LuckyResult result;
                lock (lock_list)
                {
                    result = results.Dequeue();
                }
                if (result == null)
                {
                    break;
                }

                foreach (Goal goal in result.LuckyMans)
                {
                    goal.Status = GoalStatus.Luckyed;
                }
                BLL.Goal.batch_update(result.LuckyMans);

                //追加抽奖的结果已经由BLL.Goal.append保存,结束追加模式并按保存的中奖记录刷新结果,再写入缓存
                if (result.LuckyItem.IsAppendMode)
                {
                    result.LuckyItem.IsAppendMode = false;
                    SchemaManager.Instance.CurrentSchema.ResetResult(true);
                }
                SchemaManager.Instance.GenerateResult(result);
            }
        }
    }
}
