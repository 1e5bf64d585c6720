// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for its SQLite access helper (System.Data.SQLite, one database file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using Obremex.CommonLib.App;

namespace Obremex.CommonLib.Util
{
    // All calls are serialised with a lock; each opens its own connection.
    public class SqlLiteHelper
    {
        public static SqlLiteHelper Instance { get; } = new SqlLiteHelper();

        private readonly object _lock = new object();

        public string DBPath { get; set; } = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LuckyDraw.db");

        // Binds args in order as @p0, @p1, ...
        private static void bind(SQLiteCommand cmd, object[] args)
        {
            if (args == null)
                return;
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
        }

        // Opens a connection, binds args and runs work; on an error logs it and returns failed.
        private T run<T>(string sql, object[] args, T failed, Func<SQLiteCommand, T> work)
        {
            lock (_lock)
            {
                try
                {
                    using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + DBPath))
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        bind(cmd, args);
                        return work(cmd);
                    }
                }
                catch (Exception ex)
                {
                    Log.OutputInfo(sql);
                    Log.OutputException(ex);
                    return failed;
                }
            }
        }

        public bool executeNonQuery(string sql, params object[] args)
        {
            return run(sql, args, false, cmd => { cmd.ExecuteNonQuery(); return true; });
        }

        // True when the first column of the first row is a number above 0.
        public bool hasRecord(string sql, params object[] args)
        {
            return run(sql, args, false, cmd =>
            {
                object value = cmd.ExecuteScalar();
                return value != null && value != DBNull.Value && Convert.ToDouble(value) > 0;
            });
        }

        // One Hashtable a row: column name -> value, DBNull as null.
        public List<Hashtable> query(string sql, params object[] args)
        {
            return run(sql, args, new List<Hashtable>(), cmd =>
            {
                List<Hashtable> list = new List<Hashtable>();
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Hashtable ht = new Hashtable();
                        for (int i = 0; i < reader.FieldCount; i++)
                            ht[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        list.Add(ht);
                    }
                }
                return list;
            });
        }

        public bool batchInsert(List<string> sqls)
        {
            return batch_execute(sqls);
        }

        // All statements in one transaction; args[i] is bound to sqls[i] when given.
        public bool batch_execute(List<string> sqls, List<object[]> args = null)
        {
            lock (_lock)
            {
                string sql = null;
                using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + DBPath))
                {
                    SQLiteTransaction tran = null;
                    try
                    {
                        conn.Open();
                        tran = conn.BeginTransaction();
                        for (int i = 0; i < sqls.Count; i++)
                        {
                            sql = sqls[i];
                            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn, tran))
                            {
                                if (args != null)
                                    bind(cmd, args[i]);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        if (tran != null)
                            tran.Rollback();
                        Log.OutputInfo(sql);
                        Log.OutputException(ex);
                        return false;
                    }
                }
            }
        }
    }
}
