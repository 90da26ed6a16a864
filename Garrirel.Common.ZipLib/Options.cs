/*
 * Shared extension settings: one for part 1, and a prefix for numbered later parts.
 */
namespace Garrirel.Common.ZipLib
{
	public class Options
	{
		public Options()
		{
		}

		public static string CompressedExtension = "zip";
		public static string CompressedExtension_FileParts = "zp";
		public static string CompressedPassword = null;
	}
}
