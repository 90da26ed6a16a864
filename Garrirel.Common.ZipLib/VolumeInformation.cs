using System;
using System.IO;

namespace Garrirel.Common.ZipLib
{
	/// <summary>
	/// Drive queries through the framework's managed drive information (System.IO.DriveInfo).
	/// </summary>
	internal class VolumeInformation
	{
		/// <summary>
		/// Win32 drive type code of a root, which System.IO.DriveType shares (Removable 2, Fixed 3,
		/// Network 4, CDRom 5, Ram 6). A UNC root is a network drive.
		/// </summary>
		private static long GetDriveType(string PathName)
		{
			if(PathName.StartsWith(@"\\")) return (long)System.IO.DriveType.Network;

			return (long)Drive(PathName).DriveType;
		}

		private static bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable,out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes)
		{
			DriveInfo drive = Drive(lpDirectoryName);

			lpFreeBytesAvailable = (ulong)drive.AvailableFreeSpace;
			lpTotalNumberOfBytes = (ulong)drive.TotalSize;
			lpTotalNumberOfFreeBytes = (ulong)drive.TotalFreeSpace;

			return true;
		}

		/// <summary>
		/// The drive holding a root. An empty root (a relative file name) means the current drive.
		/// </summary>
		private static DriveInfo Drive(string root)
		{
			return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(root.Length == 0 ? "." : root)));
		}

		


		/// <summary>
		/// Values are GetDriveType return codes. Codes not listed still cast, to unnamed values.
		/// </summary>
		internal enum DriveType
		{
			Removeable = 2,
			Disk = 3,
			Network = 4,
			Optical = 5,
			Flash = 6
		}



		internal static DriveType GetDiskType(string driveLetter)
		{
			// A bare letter such as "E" becomes "E:\". Other strings pass unchanged.
			if(!driveLetter.EndsWith(@":\") && driveLetter.Length == 1 && char.IsLetter(driveLetter[0]))
			{
				driveLetter = driveLetter + @":\";
			}

			return (DriveType)GetDriveType(driveLetter);
		}


		internal static ulong FreeSpace(string driveLetter)
		{
			if(!driveLetter.EndsWith(@":\") && driveLetter.Length == 1 && char.IsLetter(driveLetter[0]))
			{
				driveLetter = driveLetter + @":\";
			}

			ulong freeBytesAvailable, totalNumberOfBytes, totalNumberOfFreeBytes;


			GetDiskFreeSpaceEx(driveLetter, out freeBytesAvailable, out totalNumberOfBytes, out totalNumberOfFreeBytes);

			// Total free bytes on the volume, not the bytes available to the caller.
			return totalNumberOfFreeBytes;
		}
	}
}
