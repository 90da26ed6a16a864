using System;
using System.Runtime.InteropServices;

namespace Garrirel.Common.ZipLib
{
	/// <summary>
	/// Drive queries through kernel32.
	/// </summary>
	internal class VolumeInformation
	{
		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern long GetDriveType(string PathName);

		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable,out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

		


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
			if(!driveLetter.EndsWith(@":\") && driveLetter.Length == 1)
			{
				driveLetter = driveLetter + @":\";
			}

			DriveType driveType = (DriveType)GetDriveType(driveLetter);

			return driveType;
		}


		internal static ulong FreeSpace(string driveLetter)
		{
			if(!driveLetter.EndsWith(@":\") && driveLetter.Length == 1)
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
