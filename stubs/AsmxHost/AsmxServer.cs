// Stand-in for a web server (IIS; Debian's xsp4 fails to start on this Mono): serves the .asmx services
// of an application folder on a local address through System.Web's hosting (ApplicationHost and
// HttpRuntime) behind an HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace AsmxHost
{
	/// <summary>
	/// An HTTP server on a prefix such as http://127.0.0.1:8080/ that passes every request to the ASP.NET
	/// application of a folder (its .asmx files, web.config and bin/ assemblies).
	/// </summary>
	public sealed class AsmxServer : IDisposable
	{
		readonly HttpListener _listener;
		readonly RequestHost _host;
		readonly Thread _thread;
		bool _ownsFolder;

		AsmxServer(string applicationFolder, string prefix)
		{
			ApplicationFolder = Path.GetFullPath(applicationFolder);
			Prefix = prefix;
			_host = (RequestHost)ApplicationHost.CreateApplicationHost(typeof(RequestHost), "/", ApplicationFolder);
			_listener = new HttpListener();
			_listener.Prefixes.Add(prefix);
			_listener.Start();
			_thread = new Thread(_listen) { IsBackground = true, Name = "AsmxServer " + prefix };
			_thread.Start();
		}

		/// <summary>
		/// The folder served.
		/// </summary>
		public string ApplicationFolder { get; private set; }

		/// <summary>
		/// The address served, ending with a slash.
		/// </summary>
		public string Prefix { get; private set; }

		/// <summary>
		/// Serves an application folder; its bin/ folder must hold this assembly and the services' assemblies.
		/// </summary>
		public static AsmxServer Start(string applicationFolder, string prefix)
		{
			return new AsmxServer(applicationFolder, prefix);
		}

		/// <summary>
		/// Writes an application folder for web service classes (file name such as "Tracker.asmx" to class)
		/// into a new temporary folder, with a web.config that installs the given SOAP extension types and
		/// registers each HTTP handler class among the services at its path, and serves it.
		/// </summary>
		public static AsmxServer Start(string prefix, IDictionary<string, Type> services, params Type[] soapExtensions)
		{
			var folder = Path.Combine(Path.GetTempPath(), "asmx-" + Guid.NewGuid().ToString("N"));
			var bin = Directory.CreateDirectory(Path.Combine(folder, "bin")).FullName;
			var directories = new HashSet<string> { Path.GetDirectoryName(typeof(AsmxServer).Assembly.Location) };
			var handlers = "";
			foreach (var service in services)
			{
				directories.Add(Path.GetDirectoryName(service.Value.Assembly.Location));
				if (typeof(IHttpHandler).IsAssignableFrom(service.Value))
				{
					handlers += "<add verb=\"*\" path=\"" + service.Key + "\" type=\"" + service.Value.FullName + ", " + service.Value.Assembly.GetName().Name + "\" />";
					continue;
				}
				File.WriteAllText(Path.Combine(folder, service.Key),
					"<%@ WebService Language=\"C#\" Class=\"" + service.Value.FullName + ", " + service.Value.Assembly.GetName().Name + "\" %>\n");
			}
			foreach (var directory in directories)
			{
				foreach (var file in Directory.GetFiles(directory))
				{
					if (file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
					{
						File.Copy(file, Path.Combine(bin, Path.GetFileName(file)), true);
					}
				}
			}
			var extensions = "";
			foreach (var extension in soapExtensions)
			{
				extensions += "<add type=\"" + extension.FullName + ", " + extension.Assembly.GetName().Name + "\" priority=\"1\" group=\"High\" />";
			}
			File.WriteAllText(Path.Combine(folder, "web.config"),
				"<?xml version=\"1.0\"?>\n<configuration><system.web><httpHandlers>" + handlers + "</httpHandlers><webServices><soapExtensionTypes>" + extensions +
				"</soapExtensionTypes></webServices></system.web></configuration>\n");
			return new AsmxServer(folder, prefix) { _ownsFolder = true };
		}

		void _listen()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => _serve(context));
			}
		}

		void _serve(HttpListenerContext context)
		{
			try
			{
				var request = context.Request;
				var body = new MemoryStream();
				request.InputStream.CopyTo(body);
				var headers = new List<string[]>();
				foreach (string name in request.Headers)
				{
					headers.Add(new[] { name, request.Headers[name] });
				}
				var query = request.Url.Query;
				var reply = _host.Process(new Request
				{
					Verb = request.HttpMethod,
					Path = Uri.UnescapeDataString(request.Url.AbsolutePath),
					Query = query.StartsWith("?") ? query.Substring(1) : query,
					Headers = headers.ToArray(),
					Body = body.ToArray(),
					RemoteAddress = request.RemoteEndPoint.Address.ToString(),
					RemotePort = request.RemoteEndPoint.Port,
					LocalAddress = request.LocalEndPoint.Address.ToString(),
					LocalPort = request.LocalEndPoint.Port
				});
				var response = context.Response;
				response.StatusCode = reply.Status;
				foreach (var header in reply.Headers)
				{
					if (string.Equals(header[0], "Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						response.ContentType = header[1];
					}
					else if (!string.Equals(header[0], "Content-Length", StringComparison.OrdinalIgnoreCase)
						&& !string.Equals(header[0], "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
					{
						response.AddHeader(header[0], header[1]);
					}
				}
				response.ContentLength64 = reply.Body.Length;
				response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
				response.Close();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("AsmxServer: " + e);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Stops listening and unloads the application; a folder written by Start is deleted.
		/// </summary>
		public void Dispose()
		{
			if (_listener.IsListening)
			{
				_listener.Close();
				_host.Unload();
				if (_ownsFolder)
				{
					try
					{
						Directory.Delete(ApplicationFolder, true);
					}
					catch (IOException)
					{
					}
				}
			}
		}
	}
}
