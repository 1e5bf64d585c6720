/*
 * Starts the desktop program. It sets up WinForms text rendering, creates the SQLite database file
 * if it is missing, reloads the schemas and then runs the main form on the STA thread. The
 * database step comes before the schema load and before any form is shown.
 */
using System;
using System.Windows.Forms;
using Obremex.CommonLib.Util;

namespace Obremex.LuckyDraw
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CreateDatabase();
            SchemaManager.Instance.ReLoad();
            Application.Run(new LuckyDrawMainForm());
        }

        /// <summary>
        /// 数据库文件不存在时,按程序目录下的LuckyDraw.sql创建
        /// </summary>
        public static bool CreateDatabase()
        {
            if (System.IO.File.Exists(SqlLiteHelper.Instance.DBPath))
            {
                return true;
            }
            // Runs the whole LuckyDraw.sql script from the executable's folder as one command.
            // File.ReadAllText throws if that script is missing.
            string sql = System.IO.File.ReadAllText(System.IO.Path.Combine(Application.StartupPath, "LuckyDraw.sql"));
            return SqlLiteHelper.Instance.executeNonQuery(sql);
        }
    }
}
