/*
 * Splits a finished temp zip into numbered part files and joins such parts back into one temp zip.
 * SplitFile copies CompressedFile.TempFilename in blocks of blockSize into parts and writes
 * EndOfFileMarker after the last zip byte. MergeFiles reads the parts in the same naming order
 * into a fresh temp file and drops that marker. Both report failure by setting the shared static
 * InnerMessage, read through Message, and returning false. On removable drives both ask the
 * diskRequired callback, which retries on true and aborts on false. Compression runs SplitFile
 * after writing the zip, and DeCompression runs MergeFiles before reading it.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Garrirel.Common.ZipLib
{
	public class Common
	{
		/// <summary>
		/// Text of the last failure, shared by all callers. A successful call leaves it as it was,
		/// apart from steps that set it before a retry, so read it only after a false result.
		/// </summary>
		public static string Message
		{
			get
			{
				return Common.InnerMessage;
			}
		}

		internal void ClearMessage()
		{
			Common.InnerMessage = "";
		}

		/// <summary>
		/// Receives a percentage computed as bytes done over total bytes times 100.
		/// </summary>
		public delegate void UpdatePercentComplete(int percent);

		/// <summary>
		/// Receives the part number that needs a disk or more room. Return true to check again or
		/// false to abort the operation.
		/// </summary>
		public delegate bool UpdateDiskRequired(int disk);

		/// <summary>
		/// Three zero bytes appended after the last zip byte. MergeFiles stops at the part that
		/// ends with them when the zip's end record comes right before them or no part follows.
		/// </summary>
		internal static byte[] EndOfFileMarker = new Byte[3];


		internal static string InnerMessage = "";

		/// <summary>
		/// 524288 bytes (512 KiB) is the largest single read and write. It is also the size of the
		/// first read of each part.
		/// </summary>
		internal static int blockSize = 524288; 

		
		/// <summary>
		/// Returns true once every source byte and the marker have been written. The loop ends when
		/// currentPosition, counted including the 3 marker bytes, reaches actualSize + 3.
		/// </summary>
		public static bool SplitFile(CompressedFile compressedFile, UpdatePercentComplete percentComplete, UpdateDiskRequired diskRequired)
		{
			FileStream fsReadFrom = null;
			FileStream fsWriteTo = null;

			try
			{
				fsReadFrom = new FileStream(compressedFile.TempFilename, FileMode.Open, FileAccess.Read);

				long currentPosition = 0;

				long actualSize = fsReadFrom.Length;

				long remainingToRead = actualSize;

				long currentFilePosition = 0;

				int partNumbers = 1;

				int readLength = 0;
								
				byte[] data = new byte[blockSize];

				// remainingToRead serves as the byte limit of each part. Without spanning it is
				// the whole file, so a single part gets everything.
				if(compressedFile.AllowSpanning == true && compressedFile.SpanningSize > 0)
				{
					remainingToRead = compressedFile.SpanningSize;
				}

				long bLength = blockSize;

				//File System - Detect Removable Drive

				VolumeInformation.DriveType driveType = VolumeInformation.GetDiskType( Path.GetPathRoot(compressedFile.Filename) );

				do
				{
					// Part 1 gets CompressedExtension and part N gets
					// CompressedExtension_FileParts + N. For example, "a.zip" is followed by
					// "a.zp2" and "a.zp3".
					string filename = Path.ChangeExtension(Path.GetFullPath(compressedFile.Filename), (partNumbers == 1 ? Options.CompressedExtension : Options.CompressedExtension_FileParts + partNumbers));

					currentFilePosition = 0;

					bLength = blockSize;

					// A part limit smaller than one block caps the first read to that limit.
					if(blockSize > remainingToRead)
					{
						bLength = remainingToRead - currentFilePosition;
					}

					// Repeats until the folder exists. Each IOException asks the callback for this
					// part's disk.
					while(Directory.Exists(Path.GetDirectoryName(filename)) == false)
					{
						try
						{
							Directory.CreateDirectory(Path.GetDirectoryName(filename));
						}
						catch(IOException e)
						{
							Common.InnerMessage = e.Message;

							if(diskRequired != null)
							{
								if(diskRequired(partNumbers) == false)
								{
									Common.InnerMessage += " (User Aborted)";
									return false;
								}
							}
							else
							{
								Common.InnerMessage += " (No Callback)";
								return false;
							}
						}
					}


					// On a removable drive, waits until the drive's free bytes cover bLength, the
					// first read of this part.
					if(driveType == VolumeInformation.DriveType.Removeable)
					{
						while(VolumeInformation.FreeSpace(Path.GetPathRoot(compressedFile.Filename)) < (ulong)bLength)
						{
							Common.InnerMessage = "Not enough free space";

							if(diskRequired != null)
							{
								if(diskRequired(partNumbers) == false)
								{
									Common.InnerMessage += " (User Aborted)";

									return false;
								}
							}
							else
							{
								Common.InnerMessage += " (No Callback)";

								return false;
							}
						}

					}
					
					fsWriteTo = new FileStream(filename, FileMode.Create, FileAccess.Write);

					// Reads stop when the source is exhausted or when bLength has dropped to 0 at
					// the part limit, since Read with a count of 0 returns 0. Example: a
					// 1,200,000-byte zip with SpanningSize 1,000,000 gives part 1 reads of 524288
					// and 475712 bytes, then a 0-byte read. Part 2 then receives 200,000 bytes
					// plus the marker.
					while((readLength = fsReadFrom.Read(data, 0, (int)bLength)) > 0)
					{
						fsWriteTo.Write(data, 0, readLength);

						currentPosition += readLength;
						
                        currentFilePosition += readLength;

						bLength = blockSize;

						// bLength shrinks so the next read ends exactly at the part limit.
						if(currentFilePosition + blockSize > remainingToRead)
						{
							bLength = remainingToRead - currentFilePosition;
						}

						// The marker goes into the same part as the last data byte, so that part
						// can exceed SpanningSize by 3 bytes. Adding 3 to currentPosition ends the
						// outer loop.
						if(currentPosition == actualSize)
						{
							fsWriteTo.Write(EndOfFileMarker, 0, EndOfFileMarker.Length);
							currentPosition += EndOfFileMarker.Length;
						}
					}

					
					partNumbers++;

					fsWriteTo.Close();
				}
				while(currentPosition < actualSize + EndOfFileMarker.Length);
					
				fsReadFrom.Close();
			}
			catch(Exception e)
			{
				Common.InnerMessage = e.Message;
				return false;
			}
			finally
			{
				// Also reached by the early returns and failures; closing a closed stream does nothing.
				if(fsWriteTo != null) fsWriteTo.Close();
				if(fsReadFrom != null) fsReadFrom.Close();
			}

			return true;
		}

		/// <summary>
		/// Concatenates the parts, starting at part 1, into a new temp file whose path is stored in
		/// TempFilename for the caller to open and delete. It stops after the part where the marker
		/// is recognised, so later part files are never opened.
		/// </summary>
		public static bool MergeFiles(CompressedFile compressedFile, UpdatePercentComplete percentComplete, UpdateDiskRequired diskRequired)
		{
			FileStream fsWriteTo = null;
			FileStream fsReadFrom = null;

			try
			{
				compressedFile.TempFilename = Path.GetTempFileName();

				fsWriteTo = new FileStream(compressedFile.TempFilename, FileMode.Create, FileAccess.Write);

				bool eofFlag = false;

				int partNumbers = 1;

				VolumeInformation.DriveType driveType = VolumeInformation.GetDiskType( Path.GetPathRoot(compressedFile.Filename) );

				do
				{
					string filename = Path.ChangeExtension(compressedFile.Filename, (partNumbers == 1 ? Options.CompressedExtension : Options.CompressedExtension_FileParts + partNumbers));

					// On a removable drive, waits for each part file to appear. Elsewhere a
					// missing part makes FileStream throw, and the catch reports it.
					if(driveType == VolumeInformation.DriveType.Removeable)
					{
						while(System.IO.File.Exists(filename) == false)
						{
							Common.InnerMessage = "File does not exist";

							if(diskRequired != null)
							{
								if(diskRequired(partNumbers) == false)
								{
									Common.InnerMessage += " (User Aborted)";

									return false;
								}
							}
							else
							{
								Common.InnerMessage += " (No Callback)";

								return false;
							}
						}
					}

                    fsReadFrom = new FileStream(filename, FileMode.Open, FileAccess.Read);

					byte[] data = new byte[blockSize + EndOfFileMarker.Length + ZipConstants.EndOfCentralRecordBaseSize];

					int readLength = 0;

					long position = 0;

					// A rest of up to blockSize plus the marker and the zip's 22-byte end record is
					// read as one block, so the final block of a part holds both whole.
					while((readLength = fsReadFrom.Read(data, 0, (fsReadFrom.Length - position <= data.Length ? (int)(fsReadFrom.Length - position) : blockSize))) > 0)
					{
						// Example: a part of 1,000,003 bytes is read as 524288 bytes and then
						// 475715 bytes, so the final block ends with the marker.
						position += readLength;

						// Copies the last three bytes of this block for comparison with the
						// marker.
						byte[] lastBytes = new byte[EndOfFileMarker.Length];

						for(int i=0; i < lastBytes.Length; i++)
						{
							lastBytes.SetValue(data[readLength - (lastBytes.Length - i)], i);
						}

						// Three zero bytes may also end a part of the data. They are the marker when the
						// zip's end record (Compression writes no comment) lies right before them, or
						// when no further part follows.
						bool endRecord = readLength >= EndOfFileMarker.Length + ZipConstants.EndOfCentralRecordBaseSize && BitConverter.ToUInt32(data, readLength - EndOfFileMarker.Length - ZipConstants.EndOfCentralRecordBaseSize) == ZipConstants.EndOfCentralDirectorySignature;

						// When the marker is recognised, the block is written without its last 3
						// bytes. Any other block is copied whole. eofFlag ends the outer loop only
						// after this part has been read through.
						if(position == fsReadFrom.Length && ByteArrayIsEqual(lastBytes, EndOfFileMarker) && (endRecord || !System.IO.File.Exists(Path.ChangeExtension(compressedFile.Filename, Options.CompressedExtension_FileParts + (partNumbers + 1)))))
						{
							fsWriteTo.Write(data, 0, readLength - EndOfFileMarker.Length);

							eofFlag = true;
						}
						else
						{
							fsWriteTo.Write(data, 0, readLength);
						}
					}

					partNumbers++;

					fsReadFrom.Close();
				}
				while(eofFlag == false);

				fsWriteTo.Close();
			}
			catch(Exception e)
			{
				Common.InnerMessage = e.Message;
				return false;
			}
			finally
			{
				// Also reached by the early returns and failures; closing a closed stream does nothing.
				if(fsReadFrom != null) fsReadFrom.Close();
				if(fsWriteTo != null) fsWriteTo.Close();
			}

			return true;
		}

		/// <summary>
		/// Returns true only for equal lengths with every byte equal. Two empty arrays compare
		/// equal.
		/// </summary>
		internal static bool ByteArrayIsEqual(byte[] array1, byte[] array2)
		{
			if(array1.Length == array2.Length)
			{
				for(int i=0; i<array1.Length; i++)
				{
					if(array1[i] != array2[i]) return false;
				}

				return true;
			}

			return false;
		}
	}
}
