/*
 * Checks the localization library after Language.Initialize has loaded its resources. It covers
 * message lookups by enum and by key, filling of expanded-text placeholders, icon and image
 * lookup, the empty or null results for missing keys, and greying of a disabled image.
 */
using System;
using System.Drawing;
using Garrirel.Integration.Framework.Localization;
using Xunit;

public class LocalizationTests
{
	public LocalizationTests()
	{
		// xUnit builds a new instance for each test, so Initialize runs again before every test.
		Language.Initialize();
	}

	[Fact]
	public void MessageTextsIconAndImageAreFound()
	{
		Assert.Equal("Authentication failed.", Language.GetLocalizedMessageString(MessageBoxText.AuthenticationFailed));
		Assert.Equal("The parameter {0} is missing.", Language.GetLocalizedMessageString(MessageBoxExpandedText.ParameterMissing));
		// The stored expanded text keeps its {0} placeholder, and FormatMessageBoxExpandedText.Get
		// fills it, here with "Name".
		Assert.Equal("The parameter Name is missing.", FormatMessageBoxExpandedText.Get(MessageBoxExpandedText.ParameterMissing, "Name"));
		Assert.NotNull(Resources.GetIcon("Integration"));
		Assert.NotNull(Resources.GetImage("Error 16"));
	}

	[Fact]
	public void EveryMessageBoxTextHasItsResource()
	{
		foreach(MessageBoxText text in Enum.GetValues(typeof(MessageBoxText)))
			Assert.False(Language.GetLocalizedMessageString(text) == "", text.ToString());
		// None is the only expanded text allowed to have no resource.
		foreach(MessageBoxExpandedText text in Enum.GetValues(typeof(MessageBoxExpandedText)))
			Assert.True(text == MessageBoxExpandedText.None || Language.GetLocalizedMessageString(text) != "", text.ToString());
	}

	[Fact]
	public void MissingEntriesGiveEmptyMessageAndNullFormStringAndNullImage()
	{
		// Missing keys differ by lookup: a message gives "", while a form string gives null unless
		// the key itself is "".
		Assert.Equal("", Language.GetLocalizedMessageString("NoSuchKey"));
		Assert.Null(Language.GetLocalizedFormString("NoSuchKey"));
		Assert.Equal("", Language.GetLocalizedFormString(""));
		Assert.Null(Resources.GetImage("NoSuchImage"));
	}

	[Fact]
	public void DisabledImageIsGreyedAndKeepsErrorOverlayWhitePixelsOut()
	{
		Bitmap black = new Bitmap(2, 2);
		using(Graphics g = Graphics.FromImage(black))
			g.Clear(Color.Black);
		Bitmap disabled = (Bitmap)Resources.GetDisabledImage(black, true);
		Assert.Equal(Color.FromArgb(189, 189, 189).ToArgb(), disabled.GetPixel(1, 1).ToArgb());
		Assert.Equal(Color.Black.ToArgb(), black.GetPixel(1, 1).ToArgb());
	}
}
