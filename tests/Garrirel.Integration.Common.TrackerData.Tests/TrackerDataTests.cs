using Garrirel.Integration.Common.TrackerData;
using Xunit;

public class TrackerDataTests
{
	[Fact]
	public void Smoke()
	{
		Assert.NotNull(new TrackerData());
	}
}
