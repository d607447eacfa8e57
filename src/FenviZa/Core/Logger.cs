/*
 * Writes console lines prefixed with a level name, filtered by the global Level, which starts at
 * Debug. Each public method does its own filtering: Debug passes only at Debug, Info at Debug or
 * Info, Error at Debug, Info or Error, and Performance at Debug, Info or Performance. So Level
 * Performance drops errors, and None drops everything.
 */
using System;

namespace FenviZa.Core
{
    public enum LoggerLevel { Debug, Info, Error, Performance, None }
    public static class Logger
	{
        static Logger() 
        { 
            Level = LoggerLevel.Debug;
        }

        public static LoggerLevel Level { get; set; }

       /// <summary>
       /// Does no filtering itself, so calling it directly always writes.
       /// </summary>
       public static void Log(LoggerLevel level, string s)
        {
            Console.WriteLine(level + ": " + s);
        }

        public static void Debug(string s)
        {
            if (Level == LoggerLevel.Debug)
            {
                Log(LoggerLevel.Debug, s);
            }
        }

        /// <summary>
        /// Logs only the exception's Message, without its type or stack trace.
        /// </summary>
        public static void Debug(Exception e)
        {
            if (Level == LoggerLevel.Debug)
            {
                Log(LoggerLevel.Debug, e.Message);
            }
        }

        /// <summary>
        /// The string is formatted before Debug checks Level, so the formatting cost and any
        /// FormatException occur even when the line is dropped.
        /// </summary>
        public static void Debug(string format, object o1)
        {
            Debug(string.Format(format, o1));
        }

        public static void Debug(string format, object o1, object o2)
        {
            Debug(string.Format(format, o1, o2));
        }

        public static void Debug(string format, object o1, object o2, object o3)
        {
            Debug(string.Format(format, o1, o2, o3));
        }

        public static void Info(string s)
        {
            if (Level == LoggerLevel.Debug || Level == LoggerLevel.Info)
            {
                Log(LoggerLevel.Info, s);
            }
        }

        /// <summary>
        /// Performance does not rank below Error here: with Level set to Error these lines are
        /// suppressed.
        /// </summary>
        public static void Performance(string s)
        {
            if (Level == LoggerLevel.Debug || Level == LoggerLevel.Info ||
                Level == LoggerLevel.Performance)
            {
                Log(LoggerLevel.Performance, s);
            }
        }

        public static void Error(string s)
        {
            if (Level == LoggerLevel.Debug ||
                Level == LoggerLevel.Info ||
                Level == LoggerLevel.Error)
            {
                Log(LoggerLevel.Error, s);
            }
        }

        public static void Error(Exception e)
        {
            if (Level == LoggerLevel.Debug || 
                Level == LoggerLevel.Info ||
                Level == LoggerLevel.Error)
            {
                Log(LoggerLevel.Error, e.Message);
            }
        }

        /// <summary>
        /// Written as the message, a colon, a space and then the exception's Message.
        /// </summary>
        public static void Error(string message, Exception e)
        {
            if (Level == LoggerLevel.Debug || 
                Level == LoggerLevel.Info ||
                Level == LoggerLevel.Error)
            {
                Log(LoggerLevel.Error, message + ": "+ e.Message);
            }
        }
    }
}
