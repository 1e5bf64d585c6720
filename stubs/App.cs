// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for its App part: global settings, the log file and the worker thread manager.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Obremex.CommonLib.App
{
    public static class Global
    {
        public static Config config = new Config();

        // No licence is shipped, so the program always runs as a trial.
        public static bool IsTrial { get { return true; } }

        public static string Serial { get { return ""; } }
    }

    // Reads the program's appSettings.
    public class Config
    {
        public string getValue(string key)
        {
            return System.Configuration.ConfigurationManager.AppSettings[key];
        }
    }

    // Appends timed lines to log.txt beside the program.
    public class Log
    {
        private static readonly object _lock = new object();

        public static void OutputInfo(string msg)
        {
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine;
            lock (_lock)
            {
                System.IO.File.AppendAllText(path, line, Encoding.UTF8);
            }
        }

        public static void OutputException(Exception ex)
        {
            OutputInfo(ex.ToString());
        }
    }

    public delegate bool ExecuteCallbackFunction(object param);

    public delegate void EventCallbackFunction(object param);

    // Runs each registered callback in a loop on its own background thread until Stop.
    public class MultiThreadManager
    {
        private class Registration
        {
            public ExecuteCallbackFunction Callback;
            public object Param;
        }

        private class Worker
        {
            public Thread Thread;
            public volatile bool Stopped;
        }

        private readonly object _lock = new object();
        private readonly List<Registration> _registrations = new List<Registration>();
        private readonly List<Worker> _workers = new List<Worker>();
        private int _sleepTimeOut = 100;

        public bool UseSingleThread { get; set; }

        public void ChangeSleepTimeOut(int ms)
        {
            _sleepTimeOut = ms;
        }

        public void AddThread(ExecuteCallbackFunction callback, object param, int count, EventCallbackFunction onEvent, object eventParam)
        {
            lock (_lock)
            {
                for (int i = 0; i < count; i++)
                    _registrations.Add(new Registration { Callback = callback, Param = param });
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                foreach (Registration r in _registrations)
                {
                    Registration reg = r;
                    Worker w = new Worker();
                    w.Thread = new Thread(() =>
                    {
                        // A false result does not end the loop; only Stop does.
                        while (!w.Stopped)
                        {
                            reg.Callback(reg.Param);
                            if (w.Stopped)
                                break;
                            Thread.Sleep(_sleepTimeOut);
                        }
                    });
                    w.Thread.IsBackground = true;
                    _workers.Add(w);
                    w.Thread.Start();
                }
            }
        }

        public void Stop()
        {
            List<Worker> workers;
            lock (_lock)
            {
                workers = new List<Worker>(_workers);
                _workers.Clear();
            }
            foreach (Worker w in workers)
                w.Stopped = true;
            foreach (Worker w in workers)
                w.Thread.Join(1000);
        }

        public void RemoveAllThread()
        {
            lock (_lock)
            {
                _registrations.Clear();
            }
        }

        public int GetThreadCount()
        {
            lock (_lock)
            {
                return _registrations.Count;
            }
        }
    }
}
