/*
 * Gives every test class a throwaway SQLite database and reset singletons, plus helpers to seed
 * entrants, read raw rows, reach members by reflection and drive the main window's draw. The
 * assembly-level CollectionPerAssembly setting puts all tests in one collection, so they run one
 * after another over the shared SqlLiteHelper, SchemaManager and TaskManager instances. Dispose
 * stops the scheme and runs any pending task before it deletes the database file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw;
using Obremex.LuckyDraw.Enumeration;
using Obremex.LuckyDraw.Model;
using Xunit;

[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

namespace LuckyDraw.Tests
{
    /// <summary>
    /// Each test gets a new database, a scheme copied anew from the shipped template and no cache.tmp.
    /// </summary>
    public class TestBase : IDisposable
    {
        /// <summary>
        /// Directory of the running executable, under which cache.tmp and TempConfig are looked up.
        /// </summary>
        protected static string Bin = Application.StartupPath;

        public TestBase()
        {
            // A GUID-named file keeps each test's database apart from every other run's.
            SqlLiteHelper.Instance.DBPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Assert.True(Program.CreateDatabase());
            // File.Delete does nothing when the file is absent, and both deletes come before
            // ReLoad, so the scheme reloads without a leftover cache or config.
            File.Delete(Path.Combine(Bin, "cache.tmp"));
            File.Delete(Path.Combine(Bin, "TempConfig", "系统默认.xml"));
            SchemaManager.Instance.Results.Clear();
            SchemaManager.Instance.IsShowResult = false;
            SchemaManager.Instance.ReLoad();
        }

        public void Dispose()
        {
            // Stopping first and then running the pending task lets any queued save finish before
            // the database file is removed.
            SchemaManager.Instance.stop();
            TaskManager.Instance.Run();
            File.Delete(SqlLiteHelper.Instance.DBPath);
        }

        protected static List<Number> AddNames(int count, string prefix = "N")
        {
            // For count 3 this builds N1 to N3 with names 名字1 to 名字3, all in group 1 with
            // department 部门.
            List<Number> names = Enumerable.Range(1, count).Select(i => new Number() { GroupId = 1, Col1 = prefix + i, Col2 = "名字" + i, Col3 = "部门" }).ToList();
            Assert.True(SchemaManager.Instance.SaveNames(names));
            // NameManager.Reload picks up the entrants that were just saved.
            NameManager.Reload();
            return names;
        }

        /// <summary>
        /// Runs action while a timer closes every message box it opens; returns their texts.
        /// </summary>
        protected static List<string> CloseDialogs(Action action)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the message
            // loop that a modal dialog runs while action waits on it.
            using (Timer timer = new Timer() { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies the open modal forms first, because closing one changes
                    // Application.OpenForms.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // A form with a private msgbox_text field reports that text, and any other
                        // form reports its title.
                        FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        texts.Add(field == null ? f.Text : (string)field.GetValue(f));
                        f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        protected static void WaitFor(Func<bool> condition)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                // Polls every 20 ms and fails the test after 15 seconds.
                Assert.True(sw.ElapsedMilliseconds < 15000, "timed out");
                System.Threading.Thread.Sleep(20);
            }
        }

        protected static void Space(LuckyDrawMainForm form)
        {
            // Raises the form's key-up handler directly, as a press of Space would.
            Call(form, "LuckyDrawMainForm_KeyUp", form, new KeyEventArgs(Keys.Space));
        }

        /// <summary>
        /// Space to start, wait for scrolling names, Space to stop, wait for the result and let the
        /// timer's TaskManager save it, as the window does.
        /// </summary>
        protected static LuckyItem DrawRound(LuckyDrawMainForm form)
        {
            Space(form);
            LuckyItem li = Global.CurSchema.CurrentLuckyItem;
            Assert.Equal(LuckyRunStatus.Running, li.Status);
            WaitFor(() => li.GetShowNames().Count > 0);
            Space(form);
            // Stopping the round queues a SaveResult action, and Run then performs it, so the
            // result is saved before the round returns.
            WaitFor(() => TaskManager.Instance.Action == TaskAction.SaveResult);
            TaskManager.Instance.Run();
            return li;
        }

        protected static List<Hashtable> Rows(string sql)
        {
            return SqlLiteHelper.Instance.query(sql);
        }

        protected static object Call(object target, string method, params object[] args)
        {
            // Looking up the method by name alone throws AmbiguousMatchException when the name is
            // overloaded, and exceptions thrown by the method come back wrapped in
            // TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(target, args);
        }

        protected static T Field<T>(object target, string name)
        {
            // GetField looks only at the target's runtime type, so a private field declared in a
            // base class is not found.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }
    }
}
