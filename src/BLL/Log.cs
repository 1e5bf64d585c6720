using System;
using System.Collections.Generic;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.Model;

namespace Obremex.LuckyDraw.BLL
{
    /// <summary>
    /// Writes the Log table; the file log of the common library stays reachable through it.
    /// </summary>
    public class Log : Obremex.CommonLib.App.Log
    {
        public static bool batch_add(LogType type, List<string> list)
        {
            List<string> sqls = new List<string>();
            List<object[]> args = new List<object[]>();
            foreach (string content in list)
            {
                sqls.Add("insert into Log (Type, Content, Time) values (@p0, @p1, @p2)");
                args.Add(new object[] { (int)type, content, DateTime.Now });
            }
            return SqlLiteHelper.Instance.batch_execute(sqls, args);
        }
    }
}
