/*
 * Times nested operations by wall clock, logging a start line and an elapsed-milliseconds line
 * indented two spaces per open measurement. The depth counter is static and shared, so each
 * PerfomanceStart needs exactly one matching PerformanceEnd, innermost first.
 */
using System;
using System.Text;

namespace FenviZa.Core
{
    public class LogPerformance
    {
        private static int _indent;
        private LogPerformance(string message)
        {
            Logger.Performance(GetIndent() + message);
            Message = message;
            StartDate = DateTime.Now;
        }

        public string Message { get; set; }
        public DateTime StartDate { get; set; }

        private static string GetIndent()
        {
            var b = new StringBuilder();
            for (int i = 0; i < _indent; i++)
            {
                b.Append("  ");
            }
            return b.ToString();
        }

        public static LogPerformance PerfomanceStart(string message)
        {
            _indent++;
            return new LogPerformance(message);
        }

        public static void PerformanceEnd(LogPerformance logPerformanceStart)
        {
            PerformanceEnd(logPerformanceStart, "");
        }

         public static void PerformanceEnd(LogPerformance logPerformanceStart, string message)
        {
            // Lowered before indenting, so a top-level pair logs its start with two spaces and its
            // end with none.
            _indent--;
            var stop = DateTime.Now - logPerformanceStart.StartDate;
            // Elapsed time is rounded to whole milliseconds, so 12.6 ms is written as "[13ms]".
            Logger.Performance(GetIndent() +
                               string.Format("[{0}ms]: {1} {2}",
                                             stop.TotalMilliseconds.ToString("0"),
                                             logPerformanceStart.Message, 
                                             message));
        }
    }
}
