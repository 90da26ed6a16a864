/*
 * Writes the archive to a temp zip and then splits it into parts. The zip's first entry is
 * "header.xml", with one File element per file giving its name, its modification time and its
 * size. One entry per file follows, named by the file name without folders. Common.SplitFile then
 * writes the part files, and the temp zip is deleted. Progress is the percentage of total source
 * bytes written. Any failure sets Common.Message and returns false.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System.Xml;


namespace Garrirel.Common.ZipLib
{
	public class Compression
	{
		/// <summary>
		/// The shorter overloads call the full one and drop its result.
		/// </summary>
		public static void CreateFile(CompressedFile compressedFile)
		{
			CreateFile(compressedFile, null, null);
		}

		public static void CreateFile(CompressedFile compressedFile, Common.UpdatePercentComplete percentComplete)
		{
			CreateFile(compressedFile, percentComplete, null);
		}

		public static bool CreateFile(CompressedFile compressedFile, Common.UpdatePercentComplete percentComplete, Common.UpdateDiskRequired diskRequired)
		{
			FileStream zipStream = null;
			FileStream fs1 = null;

			try
			{
				compressedFile.TempFilename = Path.GetTempFileName();

				zipStream = System.IO.File.Create(compressedFile.TempFilename);

				ZipOutputStream s = new ZipOutputStream(zipStream);

				Crc32 crc = new Crc32();

				ZipEntry headerEntry = new ZipEntry("header.xml");

				StringWriter sw = new StringWriter();

				XmlTextWriter xw = new XmlTextWriter(sw);

				xw.WriteStartElement("Files");

				// The header reads file.Properties, so every File here must have been made from a
				// path on disk.
				foreach(File file in compressedFile.Files)
				{
					xw.WriteStartElement("File");

					xw.WriteAttributeString("name", file.Name);

					xw.WriteAttributeString("modified", file.Properties.LastWriteTime.ToLongDateString() + " " + file.Properties.LastWriteTime.ToLongTimeString());

					xw.WriteAttributeString("size", file.Properties.Length.ToString());

					xw.WriteEndElement();
				}

				xw.WriteEndElement();

				string xmlString = sw.ToString();

				// UTF-8, matching the decoding in DeCompression.
				byte[] headerData = System.Text.Encoding.UTF8.GetBytes(xmlString);

				headerEntry.DateTime = DateTime.Now;

				headerEntry.Size = headerData.Length;
				
				crc.Reset();

				crc.Update(headerData);

				headerEntry.Crc= crc.Value;

				s.PutNextEntry(headerEntry);
				
				s.Write(headerData, 0, headerData.Length);

				// The total is summed first so the percentage runs from 0 to 100 across all files.
				// Example: with files of 300 and 100 bytes, finishing the first one reports 75.
				long completeSize = 0;

				long progress = 0;

				foreach(File file in compressedFile.Files)
				{
					fs1 = System.IO.File.OpenRead(file.Filename);

					completeSize += fs1.Length;

					fs1.Close();
				}

				foreach(File file in compressedFile.Files)
				{
					// Folders are dropped from entry names. DeCompression extracts every entry
					// into a single folder by this name.
					ZipEntry entry = new ZipEntry(Path.GetFileName(file.Filename));

					fs1 = System.IO.File.OpenRead(file.Filename);

					entry.DateTime = DateTime.Now;
				
					entry.Size = fs1.Length;
				
					s.PutNextEntry(entry);

					byte[] buffer = new byte[1024];

					int size = 0;

					long actualSize = 0;

					crc.Reset();

					// Reads 1024-byte blocks until the byte count reaches the file's length, and
					// reports progress after each block.
					do
					{
						size = fs1.Read(buffer, 0, buffer.Length);

						actualSize += size;

						crc.Update(new ArraySegment<byte>(buffer, 0, size));

						s.Write(buffer, 0, size);

						progress +=  size;

						if(percentComplete != null) percentComplete((int)(((float)progress/(float)completeSize) * 100.0));
					}
					while(actualSize < fs1.Length);

					entry.Crc = crc.Value;

					fs1.Close();
				}

				// Finish writes the central directory and the end record. MergeFiles looks for
				// that end record right before the marker.
				s.Finish();
		
				s.Close();
			}
			catch(Exception e)
			{
				Common.InnerMessage = e.Message;
				// The unfinished zip is closed under the ZipOutputStream, which would try to
				// finish it, and removed.
				if(fs1 != null) fs1.Close();
				if(zipStream != null)
				{
					zipStream.Close();
					System.IO.File.Delete(compressedFile.TempFilename);
				}
				return false;
			}

			// SplitFile reads TempFilename, so the temp file is deleted only after splitting
			// succeeds.
			if(Common.SplitFile(compressedFile, percentComplete, diskRequired) == false) return false;

			System.IO.File.Delete(compressedFile.TempFilename);

			return true;
		}
	}
}
