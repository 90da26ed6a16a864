/*
 * Describes one archive member. It is either a real file read from disk, with FileInfo properties,
 * or a virtual entry built from header data that carries only a name and a size.
 */
using System.IO;
using System.ComponentModel;

namespace Garrirel.Common.ZipLib
{
	public class File
	{
		private string _Filename = "";

		/// <summary>
		/// Throws when no file exists at the path. Otherwise Exists is true and Size comes from
		/// FileInfo.
		/// </summary>
		public File(string filename)
		{
			if(System.IO.File.Exists(filename))
			{
				_Filename = filename;
				_Properties = new FileInfo(filename);
				_Size = _Properties.Length;
				_Exists = true;
			}
			else
			{
				throw new System.Exception("File does not exist");
			}
		}

		/// <summary>
		/// The modified argument is not stored. Properties stays null and Exists stays false.
		/// </summary>
		public File(string filename, string modified, long size)
		{
			_Filename = filename;
			_Properties = null;
			_Size = size;
		}

		/// <summary>
		/// Name and Path are both derived from _Filename through System.IO.Path.
		/// </summary>
		[Category("Main"), Description("Filename of the file")]
		public string Name
		{
			get
			{
				return System.IO.Path.GetFileName(_Filename);
			}
		}

		[Category("Main"), Description("Path to the file")]
		public string Path
		{
			get
			{
				return System.IO.Path.GetDirectoryName(_Filename);
			}
		}

		[Category("Main"), Description("Full path and filename")]
		public string Filename
		{
			get
			{
				return _Filename;
			}
		}

		[Category("Main"), Description("Properties of the file")]
		public FileInfo Properties
		{
			get
			{
				return _Properties;
			}
		}

		[Category("Main"), Description("Size of the file")]
		public long Size
		{
			get
			{
				return _Size;
			}
		}

		[Category("Main"), Description("The file exists (is not virtual)")]
		public bool Exists
		{
			get
			{
				return _Exists;
			}
		}

		public override string ToString()
		{
			return _Filename;
		}

		private long _Size;
		private FileInfo _Properties;
		private bool _Exists;
	}
}
