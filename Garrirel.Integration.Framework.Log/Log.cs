/*
 * Writes application log entries through log4net, which the static constructor configures once
 * from the application configuration or, failing that, from an embedded default. Each public
 * logging method resolves a logger from the caller object's runtime type. It then hands a deferred
 * write to _addEntryToLog, which first stores the method name, event type and argument text in
 * logical-thread context properties so the layout can print them. ProductName sets a global
 * property that applies to all threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Config;

namespace Garrirel.Integration.Framework
{
	public class Log
	{
		protected static bool _suppressTracing;
		protected static string _productName = "Default";

		/// <summary>
		/// Runs once before the first use of Log. If neither configuration source configures the
		/// repository, ConfigureDefaultLogger throws, the type initializer fails, and later Log
		/// calls throw TypeInitializationException.
		/// </summary>
		static Log()
		{
			XmlConfigurator.Configure();

			if(LogManager.GetRepository().Configured == false)
			{
				ConfigureDefaultLogger();
			}
		}

		/// <summary>
		/// Write-only; the value goes to log4net's global context, so it applies to entries from
		/// every thread.
		/// </summary>
		public static string ProductName
		{
			set
			{
				_productName = value;
				log4net.GlobalContext.Properties["productName"] = value;
			}
		}

		public static void SuppressTracing()
		{
			_suppressTracing = true;
		}

		/// <summary>
		/// Logs at Fatal level, unlike the Exception overloads, which log at Error.
		/// </summary>
		public static void CatastrophicException(object inObject, string method, EventType eventType, string message, Exception exception, params object[] arguments)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Fatal(message, exception), method, eventType, arguments);
		}

		/// <summary>
		/// Passing an empty array sets the arguments property to an empty string, so text from an
		/// earlier call on this logical thread does not carry over.
		/// </summary>
		public static void Exception(object inObject, string method, EventType eventType, string message)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Error(message), method, eventType, new object[] { });
		}

		/// <summary>
		/// The arguments are not formatted into message; they appear only through the arguments
		/// context property.
		/// </summary>
		public static void Exception(object inObject, string method, EventType eventType, string message, params object[] arguments)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Error(message), method, eventType, arguments);
		}

		public static void Exception(object inObject, string method, EventType eventType, string message, Exception exception)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Error(message, exception), method, eventType, new object[] { });
		}

		public static void Exception(object inObject, string method, EventType eventType, string message, Exception exception, params object[] arguments)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Error(message, exception), method, eventType, arguments);
		}

		public static void Warning(object inObject, string method, EventType eventType, string message)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Warn(message), method, eventType, new object[] { });
		}

		public static void Warning(object inObject, string method, EventType eventType, string message, params object[] arguments)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Warn(message), method, eventType, arguments);
		}

		/// <summary>
		/// Information entries always carry EventType.None.
		/// </summary>
		public static void Information(object inObject, string method, string message)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Info(message), method, EventType.None, new object[] { });
		}

		public static void Information(object inObject, string method, string message, params object[] arguments)
		{
			ILog log = GetLogger(inObject);

			_addEntryToLog(() => log.Info(message), method, EventType.None, arguments);
		}

		/// <summary>
		/// Because of Conditional, calls to these methods are compiled only when the calling code
		/// defines TRACE.
		/// </summary>
		[Conditional("TRACE")]
		public static void Trace(string category, string message)
		{
		}

		[Conditional("TRACE")]
		public static void Trace(string category, params string[] messageParts)
		{
		}

		[Conditional("TRACE")]
		public static void Trace(string category, string message, bool assert)
		{
		}

		[Conditional("TRACE")]
		public static void Trace(string category, string message, bool assert, bool condition)
		{
		}

		private static void ConfigureDefaultLogger()
		{
			// Picks the first embedded resource whose name ends with default_log4net.xml.
			string resourceName = Assembly.GetExecutingAssembly().GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("default_log4net.xml"));

			using(System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				XmlConfigurator.Configure(stream);
			}

			// Guards against a resource that loads but still leaves log4net unconfigured.
			if(LogManager.GetRepository().Configured == false)
			{
				throw new Exception("Unable to configure log4net with default configuration");
			}
		}

		[Conditional("TRACE")]
		private static void TraceException(string method, string message, Exception exception)
		{
		}

		[Conditional("TRACE")]
		private static void _raiseTrace(string category, string message, bool assert, bool condition)
		{
			if(!condition) return;
		}

		/// <summary>
		/// The context properties must be set before addToLog runs, because log4net reads them when
		/// the entry is written. A null arguments array leaves the previous arguments value in
		/// place.
		/// </summary>
		private static void _addEntryToLog(Action addToLog, string method, EventType eventType, params object[] arguments)
		{
			log4net.LogicalThreadContext.Properties["method"] = method;
			log4net.LogicalThreadContext.Properties["eventType"] = eventType;

			if(arguments != null)
			{
				// Each argument becomes its full type name followed by its value, so {5, null}
				// gives "System.Int32 [5];null" after the join below.
				List<string> argumentTexts = arguments.Select(arg => arg != null ? string.Format("{0} [{1}]", arg.GetType().FullName, arg) : "null").ToList();

				log4net.LogicalThreadContext.Properties["arguments"] = string.Join(";", argumentTexts);
			}

			addToLog();
		}

		private static ILog GetLogger(object inObject)
		{
			// A null inObject, as from static callers, falls back to the Log type's logger.
			// Otherwise the logger is named after the runtime type, so a derived class gets its
			// own logger.
			var type = inObject != null ? inObject.GetType() : typeof(Log);
			return LogManager.GetLogger(type);
		}
	}
}
