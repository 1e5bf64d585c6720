/*
 * Names the table that holds name groups, nothing more.
 */
namespace Obremex.LuckyDraw.Model
{
    /// <summary>
    /// 名单分组,按分组名称抽取配额时使用
    /// </summary>
    public class NameGroup
    {
        public static string TableName = "NameGroup";
    }
}
