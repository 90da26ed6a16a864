using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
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

	// A bare file name is a file in the current folder, and a new path gives the new file's data.
	[Fact]
	public void BareNameAndChangedPathGiveTheFilesOwnData()
	{
		string folder = Directory.CreateDirectory(Path.GetDirectoryName(TempFile())).FullName, cwd = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(folder);
		try
		{
			using(StorageFile other = new StorageFile("b.xml", typeof(string[])))
				other.Set(new[] { "b" });
			using(StorageFile file = new StorageFile(Path.Combine(folder, "a.xml"), typeof(string[])))
			{
				Assert.Empty((string[])file.Get());
				file.FilePath = "b.xml";
				Assert.Equal(new[] { "b" }, (string[])file.Get());
			}
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
		}
	}

	// Access to a path that names a folder is denied; that is not retried under the shared lock.
	[Fact]
	public void AccessDeniedIsNotRetried()
	{
		string folder = Directory.CreateDirectory(Path.GetDirectoryName(TempFile())).FullName;
		StorageFile file = null;
		Assert.True(Task.Run(() => file = new StorageFile(folder, typeof(string[]))).Wait(5000));
		Assert.Equal("User does not have access to write this file", file.LastError);
		file.Dispose();
	}

}
