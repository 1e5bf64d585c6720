/*
 * Reads and writes winner rows in the Goal table through SqlLiteHelper, selecting with sql_select
 * so each row also carries the text columns of the Number it points to. Arguments go by position
 * to placeholders numbered @p0, @p1 and so on, and status_args builds the numbered IN list for
 * status filters. Hash2Model turns each selected row into a Model.Goal. The batch methods hand one
 * statement per goal to batch_execute, writing IsPrepare as 1 exactly when Status is Prepare.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Enumeration;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// Data access for the Goal table. col3 holds the winner's Number Id and IsPrepare is 1 for
    /// pre-drawn rows. The entrant's column texts come from the Number row it points to.
    /// </summary>
    public class Goal
    {
        public static string TableName = Model.Goal.TableName;

        /// <summary>
        /// Callers append only the where and order clauses. n.Col3 is renamed NCol3 so it does not
        /// clash with g.col3, and because of the left join a goal whose Number row is missing still
        /// comes back.
        /// </summary>
        private const string sql_select = "select g.Id, g.col3, g.ShowNumber, g.GoalIndex, g.BatchId, g.LuckyItemNumber, g.Time, g.Status, n.Col1, n.Col2, n.Col3 as NCol3, n.Col4, n.Col5, n.Col6, n.Col7, n.Col8, n.Col9, n.Col10 from Goal g left join Number n on n.Id = g.col3 ";

        /// <summary>
        /// Returns the first column of the first row as an int, or 0 when there is no row or the
        /// value is null, as with max over no matching rows. Every caller selects a single column,
        /// so the order in which the Hashtable enumerates its values does not matter.
        /// </summary>
        private static int scalar(string sql, params object[] args)
        {
            foreach (Hashtable ht in SqlLiteHelper.Instance.query(sql, args))
            {
                object value = ht.Values.Cast<object>().First();
                return value == null ? 0 : Convert.ToInt32(value);
            }
            return 0;
        }

        //参数 @p0 为奖项,状态从 @p1 开始
        private static object[] status_args(string item, List<int> statuses, out string in_list)
        {
            // For example, statuses [1, 3] give in_list "@p1,@p2" and args [item, 1, 3], so @p0
            // stays the item.
            in_list = string.Join(",", statuses.Select((s, i) => "@p" + (i + 1)));
            List<object> args = new List<object>() { item };
            args.AddRange(statuses.Cast<object>());
            return args.ToArray();
        }

        private static Model.Goal Hash2Model(Hashtable ht)
        {
            Model.Goal goal = new Model.Goal();
            goal.Id = Convert.ToInt32(ht["Id"]);
            goal.NumberId = Convert.ToInt32(ht["col3"]);
            goal.ShowNumber = ht["ShowNumber"] as string;
            goal.Index = Convert.ToInt32(ht["GoalIndex"]);
            goal.BatchId = Convert.ToInt32(ht["BatchId"]);
            goal.LuckyItemNumber = ht["LuckyItemNumber"] as string;
            goal.Time = Convert.ToDateTime(ht["Time"]);
            goal.Status = (GoalStatus)Convert.ToInt32(ht["Status"]);
            for (int i = 0; i < 10; i++)
            {
                // Fills Cols[0..9] from Col1..Col10 but takes index 2 from the NCol3 alias; a
                // missing value becomes null through the as cast.
                goal.Cols[i] = ht[i == 2 ? "NCol3" : "Col" + (i + 1)] as string;
            }
            return goal;
        }

        private static List<Model.Goal> query_by_sql(string sql, object[] args)
        {
            return SqlLiteHelper.Instance.query(sql_select + sql, args).Select(Hash2Model).ToList();
        }

        /// <summary>
        /// 奖项最后的批次ID,没有记录时为0
        /// </summary>
        public static int get_last_batch(string item)
        {
            return scalar("select max(BatchId) from Goal where LuckyItemNumber = @p0", item);
        }

        /// <summary>
        /// 奖项已经中奖的人数,不含预生成和撤销的记录
        /// </summary>
        public static int get_last_index(string item)
        {
            // Counts rows in New, Luckyed and Confirm, which are the statuses left after excluding
            // Cancel and Prepare.
            return scalar("select count(1) from Goal where LuckyItemNumber = @p0 and Status not in (@p1, @p2)", item, (int)GoalStatus.Cancel, (int)GoalStatus.Prepare);
        }

        /// <summary>
        /// 已经存储的最大序号
        /// </summary>
        public static int get_last_index(bool includePrepare)
        {
            // Without includePrepare, only rows with IsPrepare = 0 count; no matching rows gives 0
            // through scalar.
            return scalar("select max(GoalIndex) from Goal" + (includePrepare ? "" : " where IsPrepare = 0"));
        }

        public static int get_goal_count(string item, List<int> statuses)
        {
            string in_list;
            object[] args = status_args(item, statuses, out in_list);
            return scalar("select count(1) from Goal where LuckyItemNumber = @p0 and Status in (" + in_list + ")", args);
        }

        /// <summary>
        /// 按序号排列,count为-1时返回全部
        /// </summary>
        public static List<Model.Goal> query(string item, List<int> statuses, int count)
        {
            string in_list;
            List<object> args = status_args(item, statuses, out in_list).ToList();
            // The count is appended last, so the LIMIT placeholder takes the last index, which is
            // @p3 with two statuses. SQLite treats a negative limit as no limit, which is how -1
            // returns every row.
            args.Add(count);
            return query_by_sql("where g.LuckyItemNumber = @p0 and g.Status in (" + in_list + ") order by g.GoalIndex limit @p" + (args.Count - 1), args.ToArray());
        }

        /// <summary>
        /// 奖项最后一批中奖名单
        /// </summary>
        public static List<Model.Goal> query_lastest_batch(string item)
        {
            // The subquery reuses @p0 and @p1, so only the newest Luckyed batch of this item comes
            // back, in index order. The result is empty when the item has no Luckyed rows.
            return query_by_sql("where g.LuckyItemNumber = @p0 and g.Status = @p1 and g.BatchId = (select max(BatchId) from Goal where LuckyItemNumber = @p0 and Status = @p1) order by g.GoalIndex",
                new object[] { item, (int)GoalStatus.Luckyed });
        }

        public static bool batch_add(List<Model.Goal> goals)
        {
            List<string> sqls = new List<string>();
            List<object[]> args = new List<object[]>();
            foreach (Model.Goal goal in goals)
            {
                sqls.Add("insert into Goal (LuckyItemNumber, BatchId, GoalIndex, ShowNumber, col3, IsPrepare, Status, Time) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)");
                args.Add(new object[] { goal.LuckyItemNumber, goal.BatchId, goal.Index, goal.ShowNumber, goal.NumberId, goal.Status == GoalStatus.Prepare ? 1 : 0, (int)goal.Status, goal.Time });
            }
            return SqlLiteHelper.Instance.batch_execute(sqls, args);
        }

        /// <summary>
        /// 保存中奖名单的状态、序号和批次
        /// </summary>
        public static bool batch_update(List<Model.Goal> goals)
        {
            List<string> sqls = new List<string>();
            List<object[]> args = new List<object[]>();
            foreach (Model.Goal goal in goals)
            {
                // Only status, prepare flag, index, batch and time change; the winner, item and
                // shown number stay as stored. Rows are matched by Id, so each goal must already
                // exist in the table.
                sqls.Add("update Goal set Status = @p1, IsPrepare = @p2, GoalIndex = @p3, BatchId = @p4, Time = @p5 where Id = @p0");
                args.Add(new object[] { goal.Id, (int)goal.Status, goal.Status == GoalStatus.Prepare ? 1 : 0, goal.Index, goal.BatchId, goal.Time });
            }
            return SqlLiteHelper.Instance.batch_execute(sqls, args);
        }

        /// <summary>
        /// 追加抽奖:新中奖人取代被撤销的中奖人的序号和批次,被撤销的记录删除
        /// </summary>
        public static bool append(Model.Goal newGoal, Model.Goal oldGoal)
        {
            // newGoal is updated by Id, so it must be a row already stored. It takes over the
            // cancelled row's place: old index 7 in batch 3 gives the new winner index 7 in batch
            // 3.
            newGoal.Index = oldGoal.Index;
            newGoal.BatchId = oldGoal.BatchId;
            newGoal.Status = GoalStatus.Luckyed;
            newGoal.Time = DateTime.Now;
            // The update runs first, and && skips the delete when it fails, so the cancelled row
            // is not removed without a replacement.
            return batch_update(new List<Model.Goal>() { newGoal })
                && SqlLiteHelper.Instance.executeNonQuery("delete from Goal where Id = @p0", oldGoal.Id);
        }

        public static bool clear()
        {
            // Removes every goal row of every item.
            return SqlLiteHelper.Instance.executeNonQuery("delete from Goal");
        }
    }
}
