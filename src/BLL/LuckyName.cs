/*
 * Reads and writes the Number table through the SqlLiteHelper singleton, building each SQL
 * statement as text with string.Format and doubling the single quotes in string values. Rows come
 * back as Hashtables, which Hash2Model turns into Number objects; query_by_sql is the shared path
 * for most reads. A Number counts as drawn when its Id appears in the col3 column of the Goal
 * table, and the IsPrepare flag there decides whether prepared goals also count. Two static caches
 * are shared across calls: htNumberCache holds lookups by group and show order, and cacheSqlFormat
 * holds SQL fragments read from settings for query_random.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;
using Obremex.CommonLib.App;
using Obremex.LuckyDraw.UI;

namespace Obremex.LuckyDraw.BLL
{
    public class LuckyName
    {
        public const int default_group_id = 1;

        private static Hashtable htNumberCache = new Hashtable();
        private static SmartCache<string> cacheSqlFormat = new SmartCache<string>();

        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value returns null, which string.Format renders as empty text,
        /// giving ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// GroupId goes in unquoted as a number and Col1 to Col10 go in quoted; Id and ShowOrder
        /// are not listed, so their values are left to the database.
        /// </summary>
        public static string _sql_insert(Number model)
        {
            return string.Format("insert into {0} (GroupId,Col1,Col2,Col3,Col4,Col5,Col6,Col7,Col8,Col9,Col10)values({1}, '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}')",
                Number.TableName, model.GroupId, EscapeSql(model.Col1), EscapeSql(model.Col2), EscapeSql(model.Col3), EscapeSql(model.Col4), EscapeSql(model.Col5), EscapeSql(model.Col6), EscapeSql(model.Col7), EscapeSql(model.Col8), EscapeSql(model.Col9), EscapeSql(model.Col10));

        }
        /// <summary>
        /// Id, Col1 to Col10 and GroupId must all be present and non-null, or ToString throws.
        /// ShowOrder is optional and stays 0 when missing.
        /// </summary>
        public static Number Hash2Model(Hashtable ht)
        {
            Number model = new Number();
            model.Id = int.Parse(ht["Id"].ToString());
            model.Col1 = ht["Col1"].ToString();
            model.Col2 = ht["Col2"].ToString();
            model.Col3 = ht["Col3"].ToString();
            model.Col4 = ht["Col4"].ToString();
            model.Col5 = ht["Col5"].ToString();
            model.Col6 = ht["Col6"].ToString();
            model.Col7 = ht["Col7"].ToString();
            model.Col8 = ht["Col8"].ToString();
            model.Col9 = ht["Col9"].ToString();
            model.Col10 = ht["Col10"].ToString();
            model.GroupId = int.Parse(ht["GroupId"].ToString());
            if (ht["ShowOrder"] != null)
            {
                model.ShowOrder = int.Parse(ht["ShowOrder"].ToString());
            }

            return model;
        }

        public static bool add(Number model)
        {
            string sql = _sql_insert(model);
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }

        /// <summary>
        /// The column comes from Setting.DBKey, which is the fourth format argument. For example,
        /// DBKey 2, value A and group 1 give select count(1) from Number where Col2='A' and GroupId
        /// = 1.
        /// </summary>
        public static bool IsExistRepeat(string colValue, int groupId)
        {
            string strSQL = string.Format("select count(1) from {0} where Col{3}='{1}' and GroupId = {2}", Number.TableName, EscapeSql(colValue), groupId,Setting.DBKey );
            return SqlLiteHelper.Instance.hasRecord(strSQL);
        }

        /// <summary>
        /// Builds one insert per model with _sql_insert and passes the whole list to batchInsert in
        /// a single call.
        /// </summary>
        public static bool batch_add(List<Number> models)
        {
            List<string> list = new List<string>();
            foreach (Number model in models)
            {
                string sql = _sql_insert(model);
                list.Add(sql);

            }

            return SqlLiteHelper.Instance.batchInsert(list);

        }

        /// <summary>
        /// A groupId of -1 deletes every row; any other value deletes only that group.
        /// </summary>
        public static bool clear(int groupId)
        {
            string strSQL = "";
            if (groupId == -1)
            {
                strSQL = string.Format("delete from {0}", Number.TableName);
            }
            else
            {
                strSQL = string.Format("delete from {0} where GroupId = {1}", Number.TableName, groupId);
            }

            return SqlLiteHelper.Instance.executeNonQuery(strSQL);
        }

        /// <summary>
        /// Rewrites only Col1 to Col10 of the row matched by Id. GroupId and ShowOrder are not
        /// touched.
        /// </summary>
        public static bool update(Number model)
        {
            string strSQL = string.Format("update {0} set  Col1 = '{2}', Col2 = '{3}', Col3 = '{4}', Col4 = '{5}', Col5 = '{6}', Col6 = '{7}', Col7 = '{8}', Col8 = '{9}', Col9 = '{10}', Col10 = '{11}' where Id= {1}",
                Number.TableName, model.Id, EscapeSql(model.Col1), EscapeSql(model.Col2), EscapeSql(model.Col3), EscapeSql(model.Col4), EscapeSql(model.Col5), EscapeSql(model.Col6)
                , EscapeSql(model.Col7), EscapeSql(model.Col8), EscapeSql(model.Col9), EscapeSql(model.Col10));
            return SqlLiteHelper.Instance.executeNonQuery(strSQL);

        }

        public static bool delete(int id)
        {
            string strSQL = string.Format("delete from {0} where Id= {1}", Number.TableName, id);
            return SqlLiteHelper.Instance.executeNonQuery(strSQL);
        }

        /// <summary>
        /// When isIncludePrepare is true, any Goal row excludes a Number. Otherwise only goals with
        /// IsPrepare = 0 exclude it, so numbers held by prepared goals are still counted. Only the
        /// first result row is read, and the count is 0 if there are none.
        /// </summary>
        public static int get_nogoal_count(bool isIncludePrepare)
        {
            string strSQL = "";
            if (isIncludePrepare)
            {
                strSQL = string.Format("select count(1) as TotalCount from {0} where Id not in (select col3 from {1})", Number.TableName, Goal.TableName);
            }
            else
            {
                strSQL = string.Format("select count(1) as TotalCount from {0} where Id not in (select col3 from {1} where IsPrepare = 0)", Number.TableName, Goal.TableName);
            }
            List<Hashtable> hts = SqlLiteHelper.Instance.query(strSQL);

            int rtn = 0;
            foreach (Hashtable ht in hts)
            {
                rtn = int.Parse(ht["TotalCount"].ToString());
                break;
            }

            return rtn;
        }

        public static int get_all_count()
        {
            string strSQL = string.Format("select count(1) as TotalCount from {0}", Number.TableName);
            List<Hashtable> hts = SqlLiteHelper.Instance.query(strSQL);

            int rtn = 0;
            foreach (Hashtable ht in hts)
            {
                rtn = int.Parse(ht["TotalCount"].ToString());
                break;
            }

            return rtn;
        }

        /// <summary>
        /// The args are forwarded to the helper unchanged; query_random passes null when it has no
        /// group filter.
        /// </summary>
        public static List<Number> query_by_sql(string sql, params object[] args)
        {
            List<Hashtable> hts = SqlLiteHelper.Instance.query(sql, args);
            List<Number> list = new List<Number>();
            foreach (Hashtable ht in hts)
            {
                Number model = Hash2Model(ht);
                list.Add(model);
            }
            return list;
        }

        public static void ClearNumberCache()
        {
            htNumberCache.Clear();
        }


        /// <summary>
        /// The cache key joins both values, e.g. group 3 and order 7 give "3,7". A groupId of 0 or
        /// less drops the GroupId filter, yet keys such as "0,7" and "-1,7" are still separate
        /// entries. Only found rows are cached, so a miss is queried again on each call. Entries
        /// stay until ClearNumberCache or ClearCahce runs, and none of the write methods here clear
        /// them.
        /// </summary>
        public static Number query(int groupId, int ShowOrder)
        {
            Number number = null;

            string key = groupId + "," + ShowOrder;

            if (htNumberCache.Contains(key))
            {
                number = htNumberCache[key] as Number;
            }
            else
            {
                string strSQL = string.Format("select * from {0} where ",
            Number.TableName);
                if (groupId > 0)
                {
                    strSQL += string.Format("GroupId={0} and ", groupId);
                }

                strSQL += string.Format("ShowOrder={0}",
                                ShowOrder);
                List<Number> list = query_by_sql(strSQL);

                if (list.Count == 0)
                {
                    number = null;
                }
                else
                {
                    number = list[0];
                    htNumberCache.Add(key, number);
                }

            }




            return number;
        }

        /// <summary>
        /// Builds one update per model from its Id and ShowOrder and sends them together through
        /// batch_execute.
        /// </summary>
        public static bool BatchSetShowOrder(List<Number> models)
        {
            List<string> list = new List<string>();

            foreach (Number model in models)
            {
                string strSQL = string.Format("update {0} set ShowOrder = {2} where Id={1}",
                Number.TableName, model.Id, model.ShowOrder);

                list.Add(strSQL);
            }


            return SqlLiteHelper.Instance.batch_execute(list);


        }

        /// <summary>
        /// Matches on the column chosen by Setting.DBKey and returns the first row, or null if
        /// there is none. The query has no ORDER BY, so which row comes back among duplicates is
        /// left to the database.
        /// </summary>
        public static Number query(string value)
        {
            string strSQL = string.Format("select * from {0} where Col{1}='{2}'",
                Number.TableName, Setting.DBKey, EscapeSql(value));
            List<Number> list = query_by_sql(strSQL);
            if (list.Count == 0)
            {
                return null;
            }
            else
            {
                return list[0];
            }
        }

        /// <summary>
        /// Returns the cached text for the key when present; otherwise it reads the setting and
        /// enqueues it in cacheSqlFormat for later calls.
        /// </summary>
        private static string getSqlFormat(string key)
        {
            string rtn = "";
            if (cacheSqlFormat.IsInCache(key))
            {
                rtn = cacheSqlFormat.GetValue(key);
            }
            else
            {
                rtn = Setting.get_setting_value(key);
                cacheSqlFormat.Enqueue(key, rtn);
            }

            return rtn;
        }

        private static List<Number> cacheNames = new List<Number>();


        /// <summary>
        /// Empties both the number lookup cache and cacheNames.
        /// </summary>
        public static void ClearCahce()
        {
            htNumberCache.Clear();
            cacheNames.Clear();         
        }

        public static List<Number> query_random(int count, bool isAllowRepeat, bool isPrepare,string except_ids = "", string include_ids = "",string group_name = "")
        {
            string strSQL = string.Format("select * from {0} ",
                Number.TableName);
            object[] args = null;

            if (!isAllowRepeat)
            {
                if (isPrepare)
                {
                    strSQL += string.Format("where Id not in (select col3 from {0} )", Goal.TableName);
                }
                else
                {
                    strSQL += string.Format("where Id not in (select col3 from {0} where IsPrepare = 0)", Goal.TableName);
                }
            }

            if (!string.IsNullOrEmpty(except_ids))
            {
                strSQL += string.Format(getSqlFormat("LuckyDrawMainForm.sql_running_where_execept_ids.format" ), except_ids);
            }

            if (!string.IsNullOrEmpty(include_ids))
            {
                strSQL += string.Format(getSqlFormat("LuckyDrawMainForm.sql_running_where_include_ids.format"), include_ids);
            }

            if (!string.IsNullOrEmpty(group_name))
            {
                // The group fragment receives the NameGroup table name as {0} and, as {1}, the
                // parameter that carries group_name.
                strSQL += string.Format(getSqlFormat("LuckyDrawMainForm.sql_running_where_group_name.format"), NameGroup.TableName, "@p0");
                args = new object[] { group_name };
            }


            strSQL += string.Format(" ORDER BY RANDOM()  LIMIT  {0}", count);

            if (Global.IsDebugMode)
            {
                Log.OutputInfo(strSQL);
            }


            return query_by_sql(strSQL, args);
        }

        /// <summary>
        /// An empty orderColName becomes ShowOrder, and a groupId of -1 selects all groups. pi must
        /// not be null: Max is set to the row count, and Cur takes each index before it is
        /// incremented, so it ends at Count - 1.
        /// </summary>
        public static List<Number> query(ProgressInfo pi, int groupId = -1, string orderColName = "")
        {
            if(string.IsNullOrEmpty(orderColName))
            {
                orderColName = "ShowOrder";
            }

            string strSQL = "";

            if (groupId == -1)
            {
                strSQL = string.Format("select * from {0} order by {1}",Number.TableName,orderColName);
            }
            else
            {
                strSQL = string.Format("select * from {0} where GroupId = {1} order by {2}", Number.TableName, groupId, orderColName);
            }

            pi.Message = "获取全部的数据中；";

            List<Hashtable> hts = SqlLiteHelper.Instance.query(strSQL);

            int index = 0;
            pi.Max = hts.Count;

            List<Number> rtn = new List<Number>();
            foreach (Hashtable ht in hts)
            {
                Number model = Hash2Model(ht);
                rtn.Add(model);

                pi.Cur = index;
                pi.Message = string.Format("共有{1}个名字，正在处理{0}(个)", index, hts.Count);

                index++;
            }

            return rtn;
        }
    }
}
