using System;
using System.IO;
using System.Linq;
using Garrirel.Common.ZipLib;

namespace Examples
{
	/// <summary>
	/// J5: zip &lt;archive.zip&gt; &lt;unpack folder&gt; &lt;part bytes&gt; &lt;file or folder&gt;... packs the files
	/// (a folder gives its files) into an archive spanned into parts of that size (0: one part),
	/// unpacks it into the folder, then lists it and peeks at the first packed file from part 1.
	/// </summary>
	public static class Zip
	{
		public static void Run(string[] args)
		{
			CompressedFile cf = new CompressedFile(args[0]) { AllowSpanning = true, SpanningSize = long.Parse(args[2]) };
			foreach(string arg in args.Skip(3))
				foreach(string f in Directory.Exists(arg) ? Directory.GetFiles(arg).OrderBy(n => n).ToArray() : new[] { arg })
					cf.Files.Add(f);
			int percent = 0;
			bool packed = Compression.CreateFile(cf, p => percent = p, null);
			Console.WriteLine("Pack: " + packed + ", " + percent + "% " + (packed ? "" : Common.Message));
			foreach(string part in Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(args[0])), Path.GetFileNameWithoutExtension(args[0]) + ".z*").OrderBy(n => n.Length).ThenBy(n => n))
				Console.WriteLine("  part " + Path.GetFileName(part) + ": " + new FileInfo(part).Length + " bytes");

			CompressedFile unpacked = new CompressedFile(args[0]) { Path = args[1] };
			bool unpackedOk = DeCompression.OpenFile(unpacked, null, null);
			Console.WriteLine("Unpack: " + unpackedOk + " " + (unpackedOk ? "" : Common.Message));
			for(int i = 0; i < unpacked.Files.Count; i++)
				Console.WriteLine("  " + unpacked.Files[i].Filename + ": " + unpacked.Files[i].Size + " bytes, same as packed: "
					+ System.IO.File.ReadAllBytes(cf.Files[i].Filename).SequenceEqual(System.IO.File.ReadAllBytes(unpacked.Files[i].Filename)));

			// ReadHeader needs a one-part archive; PeekFirstFile reads the header from part 1 of any,
			// and the first packed file when it lies wholly in part 1.
			CompressedFile listed = new CompressedFile(args[0]);
			Stream first = DeCompression.PeekFirstFile(listed);
			Console.WriteLine("List (header of part 1):");
			foreach(Garrirel.Common.ZipLib.File f in listed.Files)
				Console.WriteLine("  " + f.Name + ": " + f.Size + " bytes");
			Console.WriteLine("Peek: " + (first == null ? "null, " + Common.Message : first.Length + " bytes of " + listed.Files[0].Name
				+ ": " + new StreamReader(first).ReadLine()));
		}
	}
}
