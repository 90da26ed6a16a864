/*
 * Tests the user context providers: the UserContextProvider base class through an empty subclass,
 * and NullUserContextProvider, which has no context and refuses one.
 */
using System;
using Garrirel.Integration.Client;
using Garrirel.Integration.Framework.Interfaces;
using Xunit;

public class UserContextTests
{
	/// <summary>
	/// Adds nothing, so the tests see only the base class's behaviour.
	/// </summary>
	private class HostProvider : UserContextProvider
	{
	}

	[Fact]
	public void ProviderGivesTheUserAndTheProductIdentity()
	{
		IUserContextProvider provider = new HostProvider();
		provider.CurrentUserContext = new UserContext("alice");
		((HostProvider)provider).ProductName = "Tax";

		Assert.Equal("alice", provider.CurrentUserContext.Username);
		Assert.Equal("Tax", provider.ProductName);
		// An icon is available although none was set.
		Assert.NotNull(provider.ProductIcon);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("")]
	public void MissingProductNameReadsAsTheDefault(string name)
	{
		HostProvider provider = new HostProvider();
		provider.ProductName = name;
		// Both null and empty read back as "DefaultProduct".
		Assert.Equal("DefaultProduct", provider.ProductName);
		// A new provider already has a context, with no user name.
		Assert.Null(provider.CurrentUserContext.Username);
	}

	[Fact]
	public void NullProviderHasNoContextAndTakesNone()
	{
		NullUserContextProvider provider = new NullUserContextProvider();
		Assert.Null(provider.CurrentUserContext);
		// Setting a context throws a plain Exception.
		Assert.Throws<Exception>(() => provider.CurrentUserContext = new UserContext("bob"));
	}
}
