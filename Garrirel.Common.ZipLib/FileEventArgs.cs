/*
 * Describes a FilesCollection change: the File involved and which kind of change happened.
 */
using System;

namespace Garrirel.Common.ZipLib
{

	public enum FileEvent
	{
		FileAdded,
		FileRemoved,
		FileReplaced
	}


	public class FileEventArgs : System.EventArgs
	{
		public FileEventArgs(File file, FileEvent fileEvent)
		{
			_File = file;
			_FileEvent = fileEvent;
		}

		public File File
		{
			get
			{
				return _File;
			}
		}

		public FileEvent FileEvent
		{
			get
			{
				return _FileEvent;
			}
		}

		private File _File;
		private FileEvent _FileEvent;


	}
}
