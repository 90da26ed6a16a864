using System;
using System.IO;
using System.Threading;
using Garrirel.Integration.Framework.Storage;
using Xunit;

public class Settings
{
	public int N;
}

public class StorageTests
{
	private static string TempFile()
	{
		return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "settings.xml");
	}

	[Fact]
	public void ValueIsWrittenReloadedAndOutsideChangeRaisesDataModified()
	{
		string path = TempFile();
		using(StorageFile first = new StorageFile(path, typeof(Settings)))
		{
			Assert.Equal(0, ((Settings)first.Get()).N);
			Assert.True(first.Set(new Settings { N = 5 }));
			Assert.Contains("encoding=\"utf-8\"", File.ReadAllText(path));

			AutoResetEvent modified = new AutoResetEvent(false);
			first.DataModified += delegate { modified.Set(); };
			// Changes within 250 ms of this instance's own write are taken as its own.
			Thread.Sleep(500);
			using(StorageFile second = new StorageFile(path, typeof(Settings)))
			{
				Assert.Equal(5, ((Settings)second.Get()).N);
				second.Set(new Settings { N = 7 });
			}
			// A late event for the first write may reload 5 before the outside change is seen.
			while(((Settings)first.Get()).N != 7)
				Assert.True(modified.WaitOne(5000));
		}
	}

	[Fact]
	public void EmptyFileGivesDefaultsAndSetNullEmptiesIt()
	{
		string path = TempFile();
		using(StorageFile file = new StorageFile(path, typeof(string[])))
		{
			Assert.True(File.Exists(path));
			Assert.Empty((string[])file.Get());
			Assert.False(file.Set(null));
			Assert.Equal("", File.ReadAllText(path));
		}
	}

}
