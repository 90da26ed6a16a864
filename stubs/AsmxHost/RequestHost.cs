// Stand-in for a web server (IIS): the part of AsmxServer that lives in the ASP.NET application's domain
// and runs one request through HttpRuntime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace AsmxHost
{
	/// <summary>
	/// A request as the listener received it.
	/// </summary>
	[Serializable]
	public class Request
	{
		public string Verb;
		public string Path;
		public string Query;
		public string[][] Headers;
		public byte[] Body;
		public string RemoteAddress;
		public int RemotePort;
		public string LocalAddress;
		public int LocalPort;
	}

	/// <summary>
	/// The response HttpRuntime produced.
	/// </summary>
	[Serializable]
	public class Response
	{
		public int Status = 200;
		public List<string[]> Headers = new List<string[]>();
		public byte[] Body;
	}

	/// <summary>
	/// Created by ApplicationHost in the application's domain.
	/// </summary>
	public class RequestHost : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public Response Process(Request request)
		{
			var worker = new WorkerRequest(request);
			HttpRuntime.ProcessRequest(worker);
			worker.Ended.WaitOne();
			worker.Response.Body = worker.Output.ToArray();
			return worker.Response;
		}

		public void Unload()
		{
			HttpRuntime.UnloadAppDomain();
		}
	}

	/// <summary>
	/// Hands one request to HttpRuntime and collects the response in memory.
	/// </summary>
	class WorkerRequest : SimpleWorkerRequest
	{
		readonly Request _request;

		internal readonly Response Response = new Response();
		internal readonly MemoryStream Output = new MemoryStream();
		internal readonly ManualResetEvent Ended = new ManualResetEvent(false);

		public WorkerRequest(Request request)
			: base(request.Path.TrimStart('/'), request.Query, TextWriter.Null)
		{
			_request = request;
		}

		public override string GetHttpVerbName()
		{
			return _request.Verb;
		}

		public override string GetUriPath()
		{
			return _request.Path;
		}

		public override string GetRawUrl()
		{
			return string.IsNullOrEmpty(_request.Query) ? _request.Path : _request.Path + "?" + _request.Query;
		}

		public override string GetRemoteAddress()
		{
			return _request.RemoteAddress;
		}

		public override int GetRemotePort()
		{
			return _request.RemotePort;
		}

		public override string GetLocalAddress()
		{
			return _request.LocalAddress;
		}

		public override int GetLocalPort()
		{
			return _request.LocalPort;
		}

		public override string GetServerName()
		{
			return _request.LocalAddress;
		}

		string _header(string name)
		{
			foreach (var header in _request.Headers)
			{
				if (string.Equals(header[0], name, StringComparison.OrdinalIgnoreCase))
				{
					return header[1];
				}
			}
			return null;
		}

		public override string GetKnownRequestHeader(int index)
		{
			return _header(GetKnownRequestHeaderName(index));
		}

		public override string GetUnknownRequestHeader(string name)
		{
			return _header(name);
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			var unknown = new List<string[]>();
			foreach (var header in _request.Headers)
			{
				if (GetKnownRequestHeaderIndex(header[0]) < 0)
				{
					unknown.Add(header);
				}
			}
			return unknown.ToArray();
		}

		public override byte[] GetPreloadedEntityBody()
		{
			return _request.Body;
		}

		public override int GetPreloadedEntityBodyLength()
		{
			return _request.Body.Length;
		}

		public override int GetTotalEntityBodyLength()
		{
			return _request.Body.Length;
		}

		public override bool IsEntireEntityBodyIsPreloaded()
		{
			return true;
		}

		public override int ReadEntityBody(byte[] buffer, int size)
		{
			return 0;
		}

		/// <summary>
		/// The status description is ignored here, so only the code travels back to the listener,
		/// unlike IIS, which sends the description as the reason phrase of the status line.
		/// </summary>
		public override void SendStatus(int statusCode, string statusDescription)
		{
			Response.Status = statusCode;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			Response.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			Response.Headers.Add(new[] { name, value });
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			Output.Write(data, 0, length);
		}

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (var file = File.OpenRead(filename))
			{
				file.Position = offset;
				var buffer = new byte[length];
				var read = file.Read(buffer, 0, buffer.Length);
				Output.Write(buffer, 0, read);
			}
		}

		public override void FlushResponse(bool finalFlush)
		{
		}

		public override void EndOfRequest()
		{
			Ended.Set();
		}
	}
}
