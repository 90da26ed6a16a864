/*
 * Verifies that the Log facade writes through log4net. Each test attaches an in-memory appender to
 * the root logger and inspects the captured events. It checks each event's level and logger name,
 * and the method, eventType, arguments and productName properties.
 */
using System;
using System.Linq;
using Garrirel.Integration.Framework;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Xunit;

public class LogTests
{
	private static MemoryAppender Capture()
	{
		// This event is logged before the appender is attached, so it is never captured, and
		// Single() below depends on that.
		Log.Information(null, "Init", "configured");
		MemoryAppender appender = new MemoryAppender();
		((Hierarchy)LogManager.GetRepository()).Root.AddAppender(appender);
		return appender;
	}

	[Fact]
	public void WarningReachesAppenderWithProductMethodEventTypeAndArguments()
	{
		MemoryAppender appender = Capture();
		Log.ProductName = "Prod";
		Log.Warning(this, "Main", EventType.Configuration, "warn", 5, null);

		LoggingEvent e = appender.GetEvents().Single();
		Assert.Equal(Level.Warn, e.Level);
		Assert.Equal(typeof(LogTests).FullName, e.LoggerName);
		Assert.Equal("Main", e.LookupProperty("method"));
		Assert.Equal(EventType.Configuration, e.LookupProperty("eventType"));
		// Arguments are joined with ';' as "type [value]", and a null argument is written as
		// "null".
		Assert.Equal("System.Int32 [5];null", e.LookupProperty("arguments"));
		Assert.Equal("Prod", e.LookupProperty("productName"));
	}

	[Fact]
	public void ExceptionsAndInformationUseTheirLevelsAndTheLogLoggerForNullCaller()
	{
		MemoryAppender appender = Capture();
		Exception error = new InvalidOperationException("boom");
		Log.Exception(null, "Run", EventType.Error, "failed", error);
		Log.CatastrophicException(null, "Run", EventType.Fatal, "dead", error);
		Log.Information(null, "Run", "info");

		LoggingEvent[] events = appender.GetEvents();
		Assert.Equal(new[] { Level.Error, Level.Fatal, Level.Info }, events.Select(e => e.Level));
		Assert.All(events, e => Assert.Equal(typeof(Log).FullName, e.LoggerName));
		Assert.Same(error, events[0].ExceptionObject);
		// Information takes no event type and records EventType.None.
		Assert.Equal(EventType.None, events[2].LookupProperty("eventType"));
	}
}
