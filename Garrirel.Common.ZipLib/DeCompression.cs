/*
 * Reads archives made by Compression. OpenFile merges the parts into a temp zip through
 * Common.MergeFiles and fills compressedFile.Files from "header.xml". It then writes every other
 * entry into compressedFile.Path under its file name and replaces each header-built File with one
 * built from the written file. After a successful merge, the temp zip is deleted on every path.
 * ReadHeader lists the contents of the file at Filename without merging. PeekFirstFile returns the
 * first packed file's bytes without writing anything to disk. Errors set Common.Message.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Garrirel.Common.ZipLib
{
	public class DeCompression
	{
		public DeCompression()
		{
		}

		public static void OpenFile(CompressedFile compressedFile)
		{
			OpenFile(compressedFile, null, null);
		}

		public static void OpenFile(CompressedFile compressedFile, Common.UpdatePercentComplete percentComplete)
		{
			OpenFile(compressedFile, percentComplete, null);
		}

		/// <summary>
		/// Path must be set. The folder is created if it is missing.
		/// </summary>
		public static bool OpenFile(CompressedFile compressedFile, Common.UpdatePercentComplete percentComplete, Common.UpdateDiskRequired diskRequired)
		{
			if(!Common.MergeFiles(compressedFile, percentComplete, diskRequired)) return false;

			ZipFile file = null;
			Stream s = null;
			FileStream fs = null;

			try
			{
				// Opens the merged temp zip, not Filename.
				file = new ZipFile(compressedFile.TempFilename);
				
				if(!Directory.Exists(compressedFile.Path))
				{
					try
					{
						Directory.CreateDirectory(compressedFile.Path);
					}
					catch(IOException e)
					{
						Common.InnerMessage = e.Message;
						return false;
					}
				}

				// Files are filled from the header before sizes are summed, so progress is
				// measured against the header sizes.
				ReadHeaderInformation(compressedFile, file);
		
				long completeSize = 0;
				long progress = 0;

				foreach(File f in compressedFile.Files)
				{
					completeSize += f.Size;
				}

				byte[] data = new byte[1024];
				
				int i = 0;

				// Entries come in central directory order.
				foreach(ZipEntry entry in file)
				{
					// The header entry is skipped, so i counts only extracted files, in the order
					// Compression wrote them.
					if(entry.Name != "header.xml")
					{
						s = file.GetInputStream(entry);
						fs = System.IO.File.Create(Path.Combine(compressedFile.Path, Path.GetFileName(entry.Name)));

						long size = entry.Size;

						// Copies until entry.Size bytes have been written. Example: a 2500-byte
						// entry is read as 1024, 1024 and 452 bytes.
						while(size > 0)
						{
							int fileReadSize = s.Read(data, 0, data.Length);
							fs.Write(data, 0, fileReadSize);

							size -= fileReadSize;
							progress += fileReadSize;

							if(percentComplete != null) percentComplete((int)(((float)progress/(float)completeSize) * 100.0));
						}

						fs.Close();

						// The File(string) constructor reads the extracted file from disk, so
						// Exists becomes true and Properties is set. Replace needs i below
						// Files.Count, so the header must list at least as many files as there are
						// other entries.
						compressedFile.Files.Replace(i,new File(Path.Combine(compressedFile.Path,Path.GetFileName(entry.Name))));

						i++;

						s.Close();
					}
				}

				file.Close();
			}
			catch(Exception e)
			{
				Common.InnerMessage = e.Message;
				return false;
			}
			finally
			{
				// Also reached by the early return and failures; closing a closed stream does nothing.
				if(fs != null) fs.Close();
				if(s != null) s.Close();
				if(file != null) file.Close();

				System.IO.File.Delete(compressedFile.TempFilename);
			}

			return true;
		}

		/// <summary>
		/// Opens compressedFile.Filename directly as a zip and fills Files from its header. Returns
		/// false with Message set on any error.
		/// </summary>
		public static bool ReadHeader(CompressedFile compressedFile)
		{
			ZipFile file = null;

			try
			{
				file = new ZipFile(compressedFile.Filename);

				ReadHeaderInformation(compressedFile, file);

				file.Close();
			}
			catch(Exception e)
			{
				Common.InnerMessage = e.Message;
				if(file != null) file.Close();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null when the file is missing, when no entry follows the header, or on an error.
		/// Otherwise the caller owns the returned MemoryStream, positioned at 0.
		/// </summary>
		public static Stream PeekFirstFile(CompressedFile compressedFile)
		{
			if(System.IO.File.Exists(compressedFile.Filename) == false)
			{
				Common.InnerMessage = "File does not exist";

				return null;
			}

			ZipInputStream compressedDataStream = null;

			try
			{
                // ZipInputStream reads entries one after another from the start of the file.
                compressedDataStream = new ZipInputStream(System.IO.File.OpenRead(compressedFile.Filename));

				// This consumes the first entry, so GetNextEntry below yields the first packed
				// file. When that entry is not header.xml, the archive is opened again to keep it.
				if(ReadHeaderInformation(compressedFile, compressedDataStream) < 0)
				{
					compressedDataStream.Close();

					compressedDataStream = new ZipInputStream(System.IO.File.OpenRead(compressedFile.Filename));
				}

				byte[] data = new byte[65536];

				ZipEntry entry;

				if((entry = compressedDataStream.GetNextEntry()) != null)
				{
					Stream ms = new MemoryStream();

					long size = entry.Size;

					// Copies until entry.Size bytes have been read, in 65536-byte blocks.
					while(size > 0)
					{
						int fileReadSize = compressedDataStream.Read(data, 0, data.Length);
						
						ms.Write(data, 0, fileReadSize);

						size -= fileReadSize;
					}

					ms.Position = 0;

					compressedDataStream.Close();
			
					return ms;
				}
			}
			catch(Exception e)
			{
				Common.InnerMessage = e.Message;
				return null;
			}
			finally
			{
				// Also reached when nothing follows the header or reading fails.
				if(compressedDataStream != null) compressedDataStream.Close();
			}

			return null;
		}

		/// <summary>
		/// Searches all entries for "header.xml" and returns its size. If there is none, it returns
		/// 0 and leaves Files unchanged.
		/// </summary>
		private static long ReadHeaderInformation(CompressedFile compressedFile, ZipFile zipFile)
		{
			foreach(ZipEntry entry in zipFile)
			{
                if (entry.Name == "header.xml")
                {
                    byte[] data = new byte[entry.Size];

                    Stream s = zipFile.GetInputStream(entry);

                    int offset = 0;
                    int readSize;

                    // Read may return fewer bytes than asked for, so it is called until the whole
                    // header is in or the entry ends.
                    while (offset < data.Length && (readSize = s.Read(data, offset, data.Length - offset)) > 0)
                    {
                        offset += readSize;
                    }

                    // UTF-8 matches the encoding Compression writes the header with.
                    string xmlString = System.Text.Encoding.UTF8.GetString(data);

                    System.IO.StringReader stream = new System.IO.StringReader(xmlString);
                    System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(stream);
                    xmlReader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.Load(xmlReader);

                    int i = 0;

                    // Each child element becomes a header File with Exists false and Properties
                    // null. Index i replaces an existing item or appends one, and items past the
                    // header's count remain. A missing attribute or a size that is not a number
                    // throws, which the callers catch and report.
                    foreach (System.Xml.XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                    {
                        File file = new File(node.Attributes["name"].InnerText, node.Attributes["modified"].InnerText, Int64.Parse(node.Attributes["size"].InnerText));
                        compressedFile.Files.AddOrReplace(i, file);
                        i++;
                    }

                    return entry.Size;
                }
			}

			return 0;
		}

		/// <summary>
		/// Stream variant: header.xml must be the very first entry, and it is read to its end.
		/// Returns -1 when the first entry is another one (it is consumed all the same).
		/// </summary>
		private static long ReadHeaderInformation(CompressedFile compressedFile, ZipInputStream compressedDataStream)
		{
            ZipEntry entry = compressedDataStream.GetNextEntry();

            if (entry != null && entry.Name == "header.xml")
            {
                byte[] data = new byte[2048];

                string xmlString = "";

                // The decoder keeps a character split between two reads until the next one.
                System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
                char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(data.Length)];

                // Starting at the buffer length makes the loop run at least once. It ends when
                // Read returns 0.
                int actualSize = data.Length;

                while(actualSize > 0)
                {
                    actualSize = compressedDataStream.Read(data, 0, data.Length);

                    // Example: a three-byte character split two and one across reads is emitted on
                    // the second read.
                    xmlString += new string(chars, 0, decoder.GetChars(data, 0, actualSize, chars, 0));
                }

                System.IO.StringReader stream = new System.IO.StringReader(xmlString);
                System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(stream);
                xmlReader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(xmlReader);

                int i = 0;

                foreach (System.Xml.XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    File file = new File(node.Attributes["name"].InnerText, node.Attributes["modified"].InnerText, Int64.Parse(node.Attributes["size"].InnerText));
                    compressedFile.Files.AddOrReplace(i, file);
                    i++;
                }

            }

			// Returns the header size, or -1 when the first entry is another one.
			return entry.Name == "header.xml" ? entry.Size : -1;
		}
	}
}
