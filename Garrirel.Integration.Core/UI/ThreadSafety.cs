using System;
using System.Threading;
using Garrirel.Integration.Framework;

namespace Garrirel.Integration.Client.UI
{
	/// <summary>
	/// Checks made before dialogs are shown.
	/// </summary>
	public static class ThreadSafety
	{
		/// <summary>
		/// Logs a warning when a method that may show dialogs runs on a background thread.
		/// Dialogs belong on the application's user interface thread.
		/// </summary>
		/// <param name="method">Name of the calling method.</param>
		public static void CheckIfBackground(string method)
		{
			if (Thread.CurrentThread.IsBackground)
				Log.Warning(typeof(ThreadSafety), method, EventType.Threading, "Called on a background thread; dialogs may not show correctly.", Thread.CurrentThread.ManagedThreadId);
		}
	}
}
