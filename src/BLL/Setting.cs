/*
 * Looks up values in the Setting table by name, returning an empty string for a missing name or a
 * null value.
 */
using System.Collections;
using Obremex.CommonLib.Util;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// Reads the Setting table.
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// 打印设置:0不打印,ConstDefine.ENABLE抽奖后打印,ConstDefine.AFTER_SCROLL滚动停止后打印
        /// </summary>
        public const string COMMON_PRINT_ENABLE = "COMMON_PRINT_ENABLE";

        /// <summary>
        /// 作为名单主键的列号,1到10对应Col1到Col10
        /// </summary>
        public static string DBKey
        {
            // Read from the table on each access, not cached.
            get { return get_setting_value("DBKey"); }
        }

        /// <summary>
        /// 没有该设置时返回空字符串
        /// </summary>
        public static string get_setting_value(string key)
        {
            // Only the first matching row is used.
            foreach (Hashtable ht in SqlLiteHelper.Instance.query("select Value from Setting where Name = @p0", key))
            {
                return ht["Value"] as string ?? "";
            }
            return "";
        }
    }
}
