// A plain stand-in for the printer device, which is not available here: it prints nothing and
// appends the lines it would print to print.txt beside the program.
using System;
using System.Collections.Generic;
using System.Text;

namespace Obremex.LuckyDraw
{
    public class Printer
    {
        public static void Print(List<string> lines)
        {
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print.txt");
            System.IO.File.AppendAllText(path, string.Join(Environment.NewLine, lines) + Environment.NewLine, Encoding.UTF8);
        }
    }
}
