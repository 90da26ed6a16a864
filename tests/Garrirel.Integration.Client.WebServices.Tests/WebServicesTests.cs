/*
 * Tests the SOAP client proxies end to end against tracker services hosted in process over HTTP on
 * loopback. LoopbackHost, a class fixture shared by every test here, serves an open and a closed
 * tracker and a token issuer, with WebServicesExtension on the server reading the WSE headers of
 * each request. Each test builds a TrackerProxyManager and checks logon results against the
 * credentials and capabilities, the token-service option, and the capability handshake.
 * HeaderDroppingProxy removes one WSE header after the client has written them, to show the server
 * refuses such requests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using AsmxHost;
using Garrirel.Integration.Client.WebServices;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Server.WebServices;
using Microsoft.Web.Services2;
using Xunit;

/// <summary>
/// Serves two tracker services on a free loopback port for all tests: Tracker.asmx lets guests in,
/// Closed.asmx does not; security.ashx issues security context tokens.
/// </summary>
public class LoopbackHost : IDisposable
{
	public readonly AsmxServer Server;

	public LoopbackHost()
	{
		// Port 0 lets the system choose a free port; the listener only reads the port and releases
		// it so the server can bind to it.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		// Maps each page name to the type that serves it; the last argument is the SOAP extension
		// the server runs on each request.
		Server = AsmxServer.Start("http://127.0.0.1:" + port + "/",
			new Dictionary<string, Type> { { "Tracker.asmx", typeof(OpenTracker) }, { "Closed.asmx", typeof(ClosedTracker) },
				{ "security.ashx", typeof(Microsoft.Web.Services2.Security.SecurityContextTokenIssuer) } },
			typeof(WebServicesExtension));
	}

	public TrackerProxyManager Manager(string service, string user, string password)
	{
		// The service ID also serves as the page name, so "Tracker" is served at the prefix plus
		// "Tracker.asmx".
		var manager = new TrackerProxyManager(new ProviderService("Test", service, service, IntegrationService.Tracker, Transport.WebService, Server.Prefix + service + ".asmx"));
		// Without a user name no credentials are set, and the call logs on as a guest where the
		// service allows it.
		if (user != null)
			manager.UserCredentials = new UserToken(user, password, false, false);
		return manager;
	}

	public void Dispose()
	{
		Server.Dispose();
	}
}

/// <summary>
/// IClassFixture gives every test in the class the same LoopbackHost.
/// </summary>
public class WebServicesTests : IClassFixture<LoopbackHost>
{
	readonly LoopbackHost _host;

	public WebServicesTests(LoopbackHost host)
	{
		_host = host;
	}

	static TrackerMessage Task(string code)
	{
		var message = new TrackerMessage();
		message.TrackerData.Tasks.Add(new TrackerDataTask() { Code = code });
		return message;
	}

	[Fact]
	public void J21_TaskCreatedOverSoapWithUserNameTokenIsListed()
	{
		var manager = _host.Manager("Tracker", "alice", "secret");
		// Instance keeps tasks in a static store, so the created task is listed by the next call.
		Assert.Equal(MessageResult.Success, manager.CreateTask(Task("J21")).Result);
		var tasks = manager.GetTasks(new TrackerMessage());
		Assert.Equal(MessageResult.Success, tasks.Result);
		// LoggedOnAs is the user Instance recorded in the reply.
		Assert.Equal("alice", tasks["LoggedOnAs"]);
		Assert.NotNull(tasks.TrackerData.Tasks.GetTaskByCode("J21"));
		Assert.NotEqual(DateTime.MinValue, tasks.ServerTimeStamp);
	}

	// A refused user gets the not-logged-on result the client's message handling expects; a guest
	// gets in only where the service's capabilities offer guest logon.
	[Theory]
	[InlineData("Tracker", "alice", "wrong", MessageResult.NotLoggedIn, "NotLoggedIn", null)]
	[InlineData("Tracker", null, null, MessageResult.Success, null, "guest")]
	[InlineData("Closed", null, null, MessageResult.Error, "Authentication", null)]
	[InlineData("Closed", "alice", "secret", MessageResult.Success, null, "alice")]
	public void LogonFollowsCredentialsAndCapabilities(string service, string user, string password, MessageResult result, string resultData, string loggedOnAs)
	{
		// The closed service offers no guest logon, so a call without credentials gets Error, with
		// ResultData "Authentication"; with the accepted password it succeeds.
		var reply = _host.Manager(service, user, password).GetTasks(new TrackerMessage());
		Assert.Equal(result, reply.Result);
		Assert.Equal(resultData, reply.ResultData);
		Assert.Equal(loggedOnAs, reply["LoggedOnAs"]);
	}

	// With the token-service option the user name and password go to security.ashx once, and the
	// issued token stands for them in the call; the web method's log on still checks the password.
	[Theory]
	[InlineData("secret", MessageResult.Success, "alice")]
	[InlineData("wrong", MessageResult.NotLoggedIn, null)]
	public void TokenServiceOptionLogsOnWithTheIssuedToken(string password, MessageResult result, string loggedOnAs)
	{
		var manager = _host.Manager("Tracker", "alice", password);
		// Sends the credentials to security.ashx first and uses the issued token in the call.
		manager.Encryption = EncryptionOption.TokenService;
		var reply = manager.GetTasks(new TrackerMessage());
		// A wrong password is still refused, because the web method's log on checks it.
		Assert.Equal(result, reply.Result);
		Assert.Equal(loggedOnAs, reply["LoggedOnAs"]);
	}

	[Fact]
	public void CapabilitiesComeBackThroughTheHandshake()
	{
		var manager = _host.Manager("Closed", "alice", "secret");
		// Any call runs the handshake that fills in the capabilities.
		manager.GetTemplates(new TrackerMessage());
		Assert.True(manager.Can("UserLogon"));
		// Guest logon is set only for the exact OpenTracker type, so ClosedTracker reports false.
		Assert.False(manager.Can("GuestLogon"));
		// Neither tracker sets Windows authentication.
		Assert.False(manager.Can("WindowsAuthentication"));
	}

	// Every WSE header the server requires; without one the call faults, and a second token
	// makes the request unauthenticated.
	[Theory]
	[InlineData("To", "wsa:To")]
	[InlineData("Action", "wsa:Action")]
	[InlineData("MessageID", "wsa:MessageID")]
	[InlineData("Timestamp", "wsu:Timestamp")]
	[InlineData("Token", null)]
	public void RequestsWithoutTheWseHeadersAreRefused(string header, string fault)
	{
		// Drop names the header, or child of a header, to leave out.
		var proxy = new HeaderDroppingProxy(new Uri(_host.Server.Prefix + "Tracker.asmx")) { Drop = header };
		proxy.RequestSoapContext.Security.Tokens.Add(new Microsoft.Web.Services2.Security.Tokens.UsernameToken("alice", "secret", Microsoft.Web.Services2.Security.Tokens.PasswordOption.SendPlainText));
		if (fault == null)
		{
			// In this case nothing is expected to fault; the request carries two username tokens
			// and is answered NotLoggedIn.
			proxy.RequestSoapContext.Security.Tokens.Add(new Microsoft.Web.Services2.Security.Tokens.UsernameToken("bob", "pw", Microsoft.Web.Services2.Security.Tokens.PasswordOption.SendPlainText));
			Assert.Equal(MessageResult.NotLoggedIn, proxy.GetTasks(new TrackerMessage()).Result);
		}
		else
		{
			// The fault's message names the missing header.
			var e = Assert.Throws<System.Web.Services.Protocols.SoapException>(() => proxy.GetTasks(new TrackerMessage()));
			Assert.Contains(fault, e.Message);
		}
	}
}

/// <summary>
/// The tracker proxy, leaving out one of the headers the WSE client writes.
/// </summary>
public class HeaderDroppingProxy : TrackerProxy
{
	public string Drop;

	public HeaderDroppingProxy(Uri uri) : base(uri) { }

	protected override System.Xml.XmlWriter GetWriterForMessage(System.Web.Services.Protocols.SoapClientMessage message, int bufferSize)
	{
		// The base call adds the WSE headers to message.Headers before the removal below.
		var writer = base.GetWriterForMessage(message, bufferSize);
		// Walking backwards keeps RemoveAt from shifting headers still to be visited.
		for (int i = message.Headers.Count - 1; i >= 0; i--)
		{
			var element = ((System.Web.Services.Protocols.SoapUnknownHeader)message.Headers[i]).Element;
			var child = element.SelectSingleNode("*[local-name()='" + Drop + "']");
			// A header whose own name matches is removed whole; otherwise a matching child, such
			// as the timestamp inside the security header, is removed from it.
			if (element.LocalName == Drop)
				message.Headers.RemoveAt(i);
			else if (child != null)
				element.RemoveChild(child);
		}
		return writer;
	}
}

#region The services: a tracker over an in-memory facade
[System.Web.Services.WebService(Namespace = "http://www.garrirel.com/Integration/")]
public class OpenTracker : TrackerBase
{
	public override IServiceProviderInstance GetProviderInstance(MessageBase message)
	{
		return new Instance();
	}

	[System.Web.Services.WebMethod]
	[System.Xml.Serialization.XmlInclude(typeof(IntegrationMessage))]
	public override MessageBase GetCapabilities(MessageBase message)
	{
		message["UserLogon"] = true;
		// True only for exactly OpenTracker, so the derived ClosedTracker reports false.
		message["GuestLogon"] = GetType() == typeof(OpenTracker);
		return base.GetCapabilities(message);
	}
}

[System.Web.Services.WebService(Namespace = "http://www.garrirel.com/Integration/")]
public class ClosedTracker : OpenTracker { }

public class Instance : AuthenticationProviderBase, IServiceProviderInstance, ITrackerFacade
{
	/// <summary>
	/// Static, so every instance and request shares one task store, across all the tests.
	/// </summary>
	static readonly TrackerData Tasks = new TrackerData();
	string _user;

	public AuthenticationProviderBase AuthenticationProvider { get { return this; } }
	public object BusinessFacade { get { return this; } }
	public void Ping(MessageBase message) { }
	public void Dispose() { }

	public override bool IsLoggedIn { get { return _user != null; } }
	/// <summary>
	/// Only the one accepted name and password pair logs on; any other pair clears the user.
	/// </summary>
	public override bool Login(string userName, string password) { return (_user = userName == "alice" && password == "secret" ? userName : null) != null; }
	/// <summary>
	/// Guest logon always succeeds.
	/// </summary>
	public override bool LoginAsGuest() { return (_user = "guest") != null; }
	public override bool WindowsIntegratedLogin() { return false; }
	public override void Logout() { _user = null; }

	TrackerMessageBase Done(TrackerMessageBase message)
	{
		// Records who is logged on so tests can read it from the reply.
		message["LoggedOnAs"] = _user;
		message.Result = MessageResult.Success;
		return message;
	}

	/// <summary>
	/// Returns the shared store itself, not a copy.
	/// </summary>
	public TrackerMessageBase GetTasks(TrackerMessageBase message) { message.TrackerData = Tasks; return Done(message); }
	public TrackerMessageBase GetTemplates(TrackerMessageBase message) { return GetTasks(message); }
	/// <summary>
	/// Appends each task of the message to the shared store.
	/// </summary>
	public TrackerMessageBase CreateTask(TrackerMessageBase message) { foreach (TrackerDataTask task in message.TrackerData.Tasks) Tasks.Tasks.Add(task); return Done(message); }
	public TrackerMessageBase EditTask(TrackerMessageBase message) { return Done(message); }
	/// <summary>
	/// Insert behaves like create; EditTask above changes nothing.
	/// </summary>
	public TrackerMessageBase InsertTask(TrackerMessageBase message) { return CreateTask(message); }
}
#endregion
