using System;
using System.Collections.Generic;

namespace Garrirel.Integration.Framework.Functions
{
	/// <summary>
	/// Objects that live until the integration shuts down; Dispose releases them all.
	/// </summary>
	public static class DisposableObjects
	{
		private static readonly List<IDisposable> _objects = new List<IDisposable>();

		public static void Add(IDisposable disposable)
		{
			lock(_objects)
			{
				_objects.Add(disposable);
			}
		}

		public static void Dispose()
		{
			IDisposable[] objects;
			lock(_objects)
			{
				objects = _objects.ToArray();
				_objects.Clear();
			}
			foreach(IDisposable disposable in objects)
			{
				disposable.Dispose();
			}
		}
	}
}
