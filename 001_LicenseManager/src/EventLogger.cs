/*
 * Sends each message or exception to every logger in a shared static list. When no logger has been
 * registered, it first adds a LocalFileLogger.
 */
using System;
using System.Collections.Generic;

namespace LicenseManager
{
    public class EventLogger
    {
		private static List<ILogger> _loggers = new List<ILogger>();

        public static void RegisterLogger(ILogger logger)
        {
            _loggers.Add(logger);
        }

        public static void ClearLoggers()
        {
            _loggers.Clear();
        }

        public static void LogMessage(String message)
        {
            if(_loggers.Count == 0)
                RegisterLogger(new LocalFileLogger());
			foreach ( var logger in _loggers )
			{
				// Exceptions from a logger are swallowed, so one failing logger neither stops the
				// others nor reaches the caller.
				try
				{
					logger.LogMessage(message);
				}
				catch
				{
				}
			}
        }

		public static void LogErrorMessage(Exception exception)
		{
			if (_loggers.Count == 0)
				RegisterLogger(new LocalFileLogger());
			foreach (var logger in _loggers)
			{
				try
				{
					logger.LogErrorMessage(exception);
				}
				catch
				{
				}
			}
		}
    }
}
