// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for its small Util parts: a keyed cache, progress info and the sound player.
using System.Collections.Generic;
using Obremex.CommonLib.App;

namespace Obremex.CommonLib.Util
{
    // Keyed FIFO queue, thread-safe.
    public class SmartCache<T>
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, T> _values = new Dictionary<string, T>();
        private readonly Queue<string> _keys = new Queue<string>();

        public void Enqueue(string key, T value)
        {
            lock (_lock)
            {
                if (!_values.ContainsKey(key))
                    _keys.Enqueue(key);
                _values[key] = value;
            }
        }

        public bool IsInCache(string key)
        {
            lock (_lock)
            {
                return _values.ContainsKey(key);
            }
        }

        public T GetValue(string key)
        {
            lock (_lock)
            {
                T value;
                return _values.TryGetValue(key, out value) ? value : default(T);
            }
        }

        // Takes out the oldest value.
        public T Dequeue()
        {
            lock (_lock)
            {
                if (_keys.Count == 0)
                    return default(T);
                string key = _keys.Dequeue();
                T value = _values[key];
                _values.Remove(key);
                return value;
            }
        }
    }

    public class ProgressInfo
    {
        public string Message { get; set; }
        public int Max { get; set; }
        public int Cur { get; set; }
    }

    // Plain stand-in for the sound device: it logs what it would play and plays nothing.
    public class Mp3Manager
    {
        public static Mp3Manager Instance { get; } = new Mp3Manager();

        public void AsynPlay(string path, bool loop)
        {
            Log.OutputInfo("play " + path + (loop ? " (loop)" : ""));
        }
    }
}
