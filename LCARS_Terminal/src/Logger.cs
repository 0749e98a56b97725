using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;

namespace LCARS_Terminal
{
	/// <summary>
	/// This class provides simple access to the logging functionality.
	/// </summary>
	public class Logger
	{
		/// <summary>
		/// Placeholders for a Timing text: the elapsed time, the start time and the end time.
		/// </summary>
		public const string TimeSpanFull = nameof(TimeSpanFull);
		public const string TimeFrom = nameof(TimeFrom);
		public const string TimeTo = nameof(TimeTo);
		/// <summary>
		/// Placeholder words in the text are swapped for timeArgs at the same index, so both arrays
		/// must keep the same order. TimeSpanFull comes before TimeSpan, which is part of it.
		/// </summary>
		private static readonly string[] TIME_ARGS = { nameof(TimeSpanFull), nameof(TimeSpan), nameof(TimeFrom), nameof(TimeTo) };
		/// <summary>
		/// One stack per thread lets TimingStart/Timing pairs nest, and lets threads time
		/// independently without locking.
		/// </summary>
		[ThreadStatic]
		private static Stack<long> measurementStartTimes;
		private static Stack<long> MeasurementStartTimes
		{
			get
			{
				if (measurementStartTimes == null)
					measurementStartTimes = new Stack<long>();
				return measurementStartTimes;
			}
		}

		public static void Fatal(string text, params object[] parameters)
		{
			LogInt(2, LogLevel.Fatal, text, parameters);
		}

		public static void Error(string text, params object[] parameters)
		{
			LogInt(2, LogLevel.Error, text, parameters);
		}

		/// <summary>
		/// The optional text is logged as a separate entry before the exception text.
		/// </summary>
		public static void Exception(Exception ex, string text = null, params object[] parameters)
		{
			if (!string.IsNullOrEmpty(text))
				LogInt(2, LogLevel.Error, text, parameters);
			LogInt(2, LogLevel.Error, ex.ToString());
		}

		public static void Warn(string text, params object[] parameters)
		{
			LogInt(2, LogLevel.Warn, text, parameters);
		}

		public static void Info(string text, params object[] parameters)
		{
			LogInt(2, LogLevel.Info, text, parameters);
		}

		public static void Debug(string text, params object[] parameters)
		{
			LogInt(2, LogLevel.Debug, text, parameters);
		}

		public static void TimingStart()
		{
		}

		public static void TimingStart(string text, params object[] parameters)
		{
			Timing(true, LogLevel.Debug, text, parameters);
		}

		public static void TimingStart(LogLevel logLevel, string text, params object[] parameters)
		{
			Timing(true, logLevel, text, parameters);
		}

		public static void Timing(string text, params object[] parameters)
		{
			Timing(false, LogLevel.Debug, text, parameters);
		}

		public static void Timing(LogLevel logLevel, string text, params object[] parameters)
		{
			Timing(false, logLevel, text, parameters);
		}

		/// <summary>
		/// Ends with the same LogInt call whether starting or stopping; starting logs a zero span.
		/// </summary>
		private static void Timing(bool start, LogLevel logLevel, string text, params object[] parameters)
		{
			// Get current time (now)
			var timeTo = DateTime.Now;

			long timeFromTicks;
			if (start)
			{
				timeFromTicks = timeTo.Ticks;
				MeasurementStartTimes.Push(timeFromTicks);
			}
			else
			{
				// A Timing call with no matching TimingStart on this thread takes start 0, so the
				// span covers the whole tick count since year 1.
				timeFromTicks = MeasurementStartTimes.Count > 0 ? MeasurementStartTimes.Pop() : 0;
			}

			var timeSpan = new TimeSpan(timeTo.Ticks - timeFromTicks);
			var timeArgs = new string[] {
				FormatTimeSpan(timeSpan, true),
				FormatTimeSpan(timeSpan, true),
				new DateTime(timeFromTicks).ToShortTimeString(),
				timeTo.ToShortTimeString()
			};

			var replaced = false;
			for (int i = 0; i < TIME_ARGS.Length; i++)
			{
				if (text.IndexOf(TIME_ARGS[i]) >= 0)
				{
					text = text.Replace(TIME_ARGS[i], timeArgs[i]);
					replaced = true;
				}
			}
			// With no placeholder, a closing Timing call appends the elapsed time in brackets,
			// e.g. "Load done (2,500 s)".
			if (!replaced && !start)
			{
				text = string.Format("{0} ({1})", text, timeArgs[0]);
			}

			// One more frame because this is an additional function
			LogInt(3, logLevel, text, parameters);
		}

		public static void Log(LogLevel logLevel, string text, params object[] parameters)
		{
			LogInt(2, logLevel, text, parameters);
		}

		/// <summary>
		/// Checks whether the specified LogLevel is enabled. This is for speed reasons only, since
		/// the Logger does intern filtering otherwise again.
		/// </summary>
		/// <param name="logLevel">Log level to check.</param>
		/// <returns>Whether specified LogLevel is enabled.</returns>
		public static bool IsEnabled(LogLevel logLevel)
		{
			var stack = new StackTrace();
			// Called from LogInt, frame 1 is LogInt and frame 2 the wrapper or Timing, so the level is
			// checked against the logger of the caller at frame 3, or at frame 4 past Timing.
			var frame = stack.GetFrame(1).GetMethod().Name.Equals("LogInt")
				? (stack.GetFrame(2).GetMethod().Name.Equals("Timing") ? stack.GetFrame(4) : stack.GetFrame(3))
				: (stack.GetFrame(1).GetMethod().Name.Equals("Timing") ? stack.GetFrame(3) : stack.GetFrame(1));
			var callingType = frame == null ? null : frame.GetMethod()?.DeclaringType;
			var logger = callingType == null ? log4net.LogManager.GetLogger(typeof(Logger)) : log4net.LogManager.GetLogger(callingType);
			switch (logLevel)
			{
				case LogLevel.Fatal:
					return logger.IsFatalEnabled;
				case LogLevel.Error:
					return logger.IsErrorEnabled;
				case LogLevel.Warn:
					return logger.IsWarnEnabled;
				case LogLevel.Info:
					return logger.IsInfoEnabled;
				case LogLevel.Debug:
					return logger.IsDebugEnabled;
			}
			return false;
		}

		private static void LogInt(int stackdepth, LogLevel logLevel, string text, params object[] parameters)
		{
			if (!IsEnabled(logLevel))
				return;

			var stack = new StackTrace();
			// Frame 0 is LogInt itself, so the frame at stackdepth is used. Public wrappers pass 2,
			// giving their caller; Timing passes 3 to skip its extra frame.
			var frame = stack.GetFrame(0).GetMethod().Name.Equals("LogInt") ? stack.GetFrame(stackdepth) : stack.GetFrame(stackdepth - 1);
			var thread = $"{Thread.CurrentThread.Name}/{Thread.CurrentThread.ManagedThreadId}";

			// Prepend class name to log text.
			var frameMethod = frame?.GetMethod();
			var location = "";
			Type type = null;
			if (frameMethod != null)
			{
				type = frameMethod.DeclaringType;
				if (type != null)
				{
					location += type.FullName + "::";
				}
			}
			location += frameMethod?.Name ?? "(null)";

			try
			{
				// The text may already contain time values or braces; a failed format silently
				// keeps the unformatted text.
				text = string.Format(text, parameters);
			}
			catch { }

			// The logger is named after the calling type, so log4net filtering works per class.
			var logger = type == null ? log4net.LogManager.GetLogger(typeof(Logger)) : log4net.LogManager.GetLogger(type);
			if (logger != null)
			{
				switch (logLevel)
				{
					case LogLevel.Info:
						logger.Info(FormatLogMessage(location, thread, text));
						break;
					case LogLevel.Warn:
						logger.Warn(FormatLogMessage(location, thread, text));
						break;
					case LogLevel.Debug:
						logger.Debug(FormatLogMessage(location, thread, text));
						break;
					case LogLevel.Error:
						logger.Error(FormatLogMessage(location, thread, text));
						break;
					case LogLevel.Fatal:
						logger.Fatal(FormatLogMessage(location, thread, text));
						break;
				}
			}
		}

		/// <summary>
		/// Tab-separated: location, thread name/id, message.
		/// </summary>
		private static string FormatLogMessage(string location, string thread, string text)
		{
			return string.Format("{0}\t{1}\t{2}", location, thread, text);
		}

		private static string FormatTimeSpan(TimeSpan span, bool includeUnit = false)
		{
			// Only the exact MaxValue span prints "infinity".
			if (span.Equals(TimeSpan.MaxValue))
				return "infinity";
			if (span.Hours > 0)
				return string.Format("{0}:{1:00}{2}", (int)span.TotalHours, span.Minutes, includeUnit ? " h" : "");
			if (span.Minutes > 10)
				return string.Format("{0}:{1}:{2}{3}", (int)span.TotalHours, span.Minutes, span.Seconds, includeUnit ? " min" : "");
			if (span.Minutes > 0)
				return string.Format("{0}:{1}{2}", span.Minutes, span.Seconds, includeUnit ? " min" : "");
			// Milliseconds are zero-padded, so 2 s 5 ms prints "2,005 s".
			return string.Format("{0},{1:000}{2}", span.Seconds, span.Milliseconds, includeUnit ? " s" : "");
		}
	}
}
