using System;
using System.Runtime.InteropServices;

namespace LuckyDraw.Tests
{
    /// <summary>
    /// The runner's own entry point, except that it leaves at once with the runner's result: Mono
    /// can abort while it winds down the runner's pool threads after a finished run.
    /// </summary>
    public static class TestMain
    {
        [DllImport("libc")]
        private static extern void _exit(int status);

        public static int Main(string[] args)
        {
            int rc = Xunit.Runner.InProc.SystemConsole.ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Console.Out.Flush();
            _exit(rc);
            return rc;
        }
    }
}
