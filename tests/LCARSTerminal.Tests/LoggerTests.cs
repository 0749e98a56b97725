/*
 * Captures the Logger assembly's log4net output in one memory appender and checks single entries:
 * which caller they name, the tab-separated message, and how Timing closes a measurement begun by
 * TimingStart.
 */
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using LCARS_Terminal;
using Xunit;

// Other tests log too (LocalizeExtension on a missing resource), so no two tests run at once and
// the memory appender sees only the entries of the test that reads it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LCARSTerminal.Tests
{
	public class LoggerTests
	{
		private static readonly MemoryAppender appender = new MemoryAppender();

		static LoggerTests()
		{
			// Adds the appender to the repository of Logger's assembly, so Logger's entries can be
			// read back from memory.
			BasicConfigurator.Configure(LogManager.GetRepository(typeof(Logger).Assembly), appender);
		}

		private static log4net.Core.LoggingEvent LogAndTake(System.Action log)
		{
			lock (appender)
			{
				appender.Clear();
				log();
				// Single throws unless the action logged exactly one entry, and clearing first
				// drops entries left by earlier tests.
				return appender.PopAllEvents().Single();
			}
		}

		[Fact]
		public void EntryCarriesTheCallersLoggerAndLocation()
		{
			var entry = LogAndTake(() => Logger.Info("hello {0}", 42));
			// The caller may be a nested type of LoggerTests named after a '+', so only the part
			// before it is compared.
			Assert.Equal(typeof(LoggerTests).FullName, entry.LoggerName.Split('+')[0]);
			Assert.StartsWith(typeof(LoggerTests).FullName, entry.RenderedMessage);
			Assert.EndsWith("\thello 42", entry.RenderedMessage);
		}

		[Fact]
		public void TimingResolvesToItsCallerAndReplacesAPlaceholder()
		{
			Logger.TimingStart(LogLevel.Info, "start");
			// Read after TimingStart: if a minute boundary passes before Timing runs, the later
			// time is logged, hence two candidates.
			var before = System.DateTime.Now.ToShortTimeString();
			var entry = LogAndTake(() => Logger.Timing(LogLevel.Info, "done at " + Logger.TimeTo));
			Assert.Equal(typeof(LoggerTests).FullName, entry.LoggerName.Split('+')[0]);
			var times = new[] { before, System.DateTime.Now.ToShortTimeString() };
			Assert.Contains(times, time => entry.RenderedMessage.EndsWith("\tdone at " + time));

			Logger.TimingStart(LogLevel.Info, "start");
			entry = LogAndTake(() => Logger.Timing(LogLevel.Info, "took " + Logger.TimeSpanFull));
			// TimeSpanFull becomes the elapsed seconds with a comma before the fraction, e.g. 0,02
			// s.
			Assert.Matches(@"\ttook \d+,\d+ s$", entry.RenderedMessage);
		}

		[Fact]
		public void ClosingTimingWithoutPlaceholderAppendsTheElapsedTime()
		{
			Logger.TimingStart(LogLevel.Info, "start");
			var entry = LogAndTake(() => Logger.Timing(LogLevel.Info, "load"));
			Assert.Matches(@"\tload \(\d+,\d+ s\)$", entry.RenderedMessage);
		}

		[Fact]
		public void SpanOfMoreThanTenMinutesShowsMinutesSecondsAndUnit()
		{
			// A timing started 11 min 5 s ago, pushed where TimingStart keeps its start times.
			var starts = (System.Collections.Generic.Stack<long>)typeof(Logger)
				.GetProperty("MeasurementStartTimes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
				.GetValue(null);
			// Timing then measures from this start, so 11 min 5 s elapse, rendered as
			// hours:minutes:seconds without padding: 0:11:5 min.
			starts.Push(System.DateTime.Now.Ticks - new System.TimeSpan(0, 11, 5).Ticks);
			var entry = LogAndTake(() => Logger.Timing(LogLevel.Info, "took " + Logger.TimeSpanFull));
			Assert.EndsWith("\ttook 0:11:5 min", entry.RenderedMessage);
		}
	}
}
