/*
 * Tests the archive library. CompressedFile describes an archive; Compression.CreateFile packs it,
 * DeCompression unpacks it, reads its header or peeks at its first file, and Common.SplitFile and
 * Common.MergeFiles cut a file into spanned parts and join them again. A failing call leaves text
 * in Common.Message, which the assertions use as their message. Each test works in its own
 * temporary folder, which Dispose deletes with everything in it.
 */
using System;
using System.IO;
using System.Linq;
using Garrirel.Common.ZipLib;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZFile = Garrirel.Common.ZipLib.File;

public class ZipLibTests : IDisposable
{
	/// <summary>
	/// The GUID makes the folder unique to each test instance.
	/// </summary>
	readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ziplib" + Guid.NewGuid().ToString("N"))).FullName;

	public void Dispose() { Directory.Delete(dir, true); }

	string Write(string name, int size, int seed)
	{
		byte[] data = new byte[size];
		// A fixed seed gives the same random content on every run, and random bytes barely
		// compress.
		new Random(seed).NextBytes(data);
		string path = Path.Combine(dir, name);
		System.IO.File.WriteAllBytes(path, data);
		return path;
	}

	CompressedFile Pack(string archive, long spanningSize, params string[] files)
	{
		// Spanning is on only for a positive size, so 0 packs a single file.
		CompressedFile cf = new CompressedFile(archive) { AllowSpanning = spanningSize > 0, SpanningSize = spanningSize };
		foreach(string f in files) cf.Files.Add(f);
		Assert.True(Compression.CreateFile(cf, null, null), Common.Message);
		return cf;
	}

	// A name ending with .tmp is a file like any other.
	[Fact]
	public void PackUnpackRoundTripGivesEqualFiles()
	{
		string[] files = { Write("a.bin", 70000, 1), Write("b.txt", 0, 2), Write("c.bin", 1234, 3), Write("d.tmp", 500, 10) };
		// With 20000-byte parts, the 70000 random bytes spill into at least a set.zp2 part.
		Pack(Path.Combine(dir, "set.zip"), 20000, files);
		Assert.True(System.IO.File.Exists(Path.Combine(dir, "set.zp2")));

		CompressedFile cf = new CompressedFile(Path.Combine(dir, "set.zip")) { Path = Path.Combine(dir, "out") };
		Assert.True(DeCompression.OpenFile(cf, null, null), Common.Message);

		// The names come back in the order given, including the empty file and the .tmp file.
		Assert.Equal(files.Select(Path.GetFileName), cf.Files.Cast<ZFile>().Select(f => f.Name));
		foreach(string f in files)
			Assert.Equal(System.IO.File.ReadAllBytes(f), System.IO.File.ReadAllBytes(Path.Combine(dir, "out", Path.GetFileName(f))));
	}

	// Parts hold SpanningSize bytes each, the last one the rest plus the 3-byte marker; merging gives
	// the bytes back. Parts whose last read block would be under 3 bytes (block size 524288) included.
	[Theory]
	[InlineData(1000, 0, new long[] { 1003 })]
	[InlineData(1000, 300, new long[] { 300, 300, 300, 103 })]
	[InlineData(900, 300, new long[] { 300, 300, 303 })]
	[InlineData(524286, 0, new long[] { 524289 })]
	[InlineData(524287, 0, new long[] { 524290 })]
	[InlineData(600000, 524289, new long[] { 524289, 75714 })]
	public void SplitThenMergeKeepsTheBytes(int size, long spanningSize, long[] partSizes)
	{
		// The source file becomes TempFilename, the input of SplitFile and, after merging, its
		// output.
		CompressedFile cf = new CompressedFile(Path.Combine(dir, "p.zip")) { AllowSpanning = spanningSize > 0, SpanningSize = spanningSize, TempFilename = Write("src.bin", size, 4) };
		Assert.True(Common.SplitFile(cf, null, null), Common.Message);

		// Sorting by length first keeps a two-digit part after the one-digit ones; between equal
		// lengths, "p.zip" sorts before "p.zp2".
		string[] parts = Directory.GetFiles(dir, "p.*").OrderBy(p => p.Length).ThenBy(p => p).ToArray();
		// Example: 1000 bytes at 300 give 300, 300, 300 and 100 + 3 = 103. Without spanning,
		// 524286 bytes give 524289. At 524289, 600000 bytes give 524289 and 75711 + 3 = 75714.
		Assert.Equal(partSizes, parts.Select(p => new FileInfo(p).Length));
		Assert.EndsWith(".zip", parts[0]);

		Assert.True(Common.MergeFiles(cf, null, null), Common.Message);
		// MergeFiles writes the joined bytes to cf.TempFilename, which must equal the source.
		Assert.Equal(System.IO.File.ReadAllBytes(Path.Combine(dir, "src.bin")), System.IO.File.ReadAllBytes(cf.TempFilename));
		// Removes the merged output.
		System.IO.File.Delete(cf.TempFilename);
	}

	// Parts 1 to 3 end with three zero bytes of data, as the marker does.
	[Fact]
	public void PartsEndingWithZeroBytesAreNotTakenForTheLast()
	{
		CompressedFile cf = new CompressedFile(Path.Combine(dir, "z.zip")) { AllowSpanning = true, SpanningSize = 300, TempFilename = Path.Combine(dir, "zeros.bin") };
		// 1000 zero bytes cut at 300 give parts whose data also ends in zeros.
		System.IO.File.WriteAllBytes(cf.TempFilename, new byte[1000]);
		Assert.True(Common.SplitFile(cf, null, null), Common.Message);
		Assert.True(Common.MergeFiles(cf, null, null), Common.Message);
		Assert.Equal(new byte[1000], System.IO.File.ReadAllBytes(cf.TempFilename));
		System.IO.File.Delete(cf.TempFilename);
	}

	[Fact]
	public void HeaderComesFirstAndListsNamesAndSizes()
	{
		// A span of 0 gives a single h.zip.
		Pack(Path.Combine(dir, "h.zip"), 0, Write("x.bin", 10, 5), Write("y.bin", 2000, 6));

		using(ZipInputStream zs = new ZipInputStream(System.IO.File.OpenRead(Path.Combine(dir, "h.zip"))))
			Assert.Equal("header.xml", zs.GetNextEntry().Name);

		CompressedFile cf = new CompressedFile(Path.Combine(dir, "h.zip"));
		// ReadHeader fills cf.Files from header.xml alone.
		Assert.True(DeCompression.ReadHeader(cf), Common.Message);
		Assert.Equal(new[] { "x.bin:10", "y.bin:2000" }, cf.Files.Cast<ZFile>().Select(f => f.Name + ":" + f.Size));
		// Nothing was unpacked, so the listed file does not exist on disk.
		Assert.False(cf.Files[0].Exists);
	}

	[Fact]
	public void BareRelativeArchiveNameIsPackedAndUnpackedInTheCurrentFolder()
	{
		string file = Write("r.txt", 100, 7);
		string cwd = Directory.GetCurrentDirectory();
		// The current folder is process-wide, so finally restores it even if an assertion fails.
		Directory.SetCurrentDirectory(dir);
		try
		{
			// The bare names "out.zip" and "unpacked" resolve against the temporary folder.
			Pack("out.zip", 0, file);
			Assert.True(System.IO.File.Exists(Path.Combine(dir, "out.zip")));
			CompressedFile cf = new CompressedFile("out.zip") { Path = "unpacked" };
			Assert.True(DeCompression.OpenFile(cf, null, null), Common.Message);
			Assert.Equal(System.IO.File.ReadAllBytes(file), System.IO.File.ReadAllBytes(Path.Combine(dir, "unpacked", "r.txt")));
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
		}
	}

	// The first packed file, from our archive (header first, read from part 1 of a spanned set) and
	// from a plain zip without header.xml.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PeekReturnsTheFirstPackedFile(bool ownArchive)
	{
		string x = Write("x.bin", 5000, 8), y = Write("y.bin", 3000, 9), archive = Path.Combine(dir, "k.zip");
		if(ownArchive)
		{
			// 5000 + 3000 random bytes at 6000 per part need a k.zp2 part, yet the first file is
			// read from part 1.
			Pack(archive, 6000, x, y);
			Assert.True(System.IO.File.Exists(Path.Combine(dir, "k.zp2")));
		}
		else
			using(ZipOutputStream zs = new ZipOutputStream(System.IO.File.Create(archive)))
				foreach(string f in new[] { x, y })
				{
					zs.PutNextEntry(new ZipEntry(Path.GetFileName(f)));
					byte[] b = System.IO.File.ReadAllBytes(f);
					zs.Write(b, 0, b.Length);
				}

		CompressedFile cf = new CompressedFile(archive);
		// The first file comes back as a MemoryStream, or null on failure.
		MemoryStream first = (MemoryStream)DeCompression.PeekFirstFile(cf);
		Assert.True(first != null, Common.Message);
		Assert.Equal(System.IO.File.ReadAllBytes(x), first.ToArray());
		// Only an archive with a header fills cf.Files; the plain zip leaves it empty.
		Assert.Equal(ownArchive ? 2 : 0, cf.Files.Count);
	}

	[Fact]
	public void PeekOfAMissingArchiveIsNull()
	{
		// A missing archive gives null and a message instead of an exception.
		Assert.Null(DeCompression.PeekFirstFile(new CompressedFile(Path.Combine(dir, "none.zip"))));
		Assert.Equal("File does not exist", Common.Message);
	}
}
