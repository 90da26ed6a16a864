/*
 * Holds one archive's settings and working state, which Compression, DeCompression and Common pass
 * between them. These are the archive file name, the extract folder, the spanning options, a temp
 * file name that the operations overwrite, and a FilesCollection that belongs to this instance.
 */
using System.ComponentModel;

namespace Garrirel.Common.ZipLib
{
	public class CompressedFile
	{
		public CompressedFile()
		{
			_Files = new FilesCollection(this);
		}

		/// <summary>
		/// Sets only Filename. AllowSpanning stays false and SpanningSize stays 0, so SplitFile
		/// writes a single part.
		/// </summary>
		public CompressedFile(string filename)
		{
			_Files = new FilesCollection(this);
			_Filename = filename;
		}

		[Category("Main"), Description("Collection of files within the compressed file")]
		public FilesCollection Files
		{
			get
			{
				return _Files;
			}
		}

		[Category("Main"), Description("Filename of the compressed file")]
		public string Filename
		{
			get
			{
				return _Filename;
			}
			set
			{
				_Filename = value;
			}
		}

		[Category("Main"), Description("Path to uncompress files to")]
		public string Path
		{
			get
			{
				return _Path;
			}
			set
			{
				_Path = value;
			}
		}

        [Category("Main"), Description("Allow disk spanning")]
		public bool AllowSpanning
		{
			get
			{
				return _AllowSpanning;
			}
			set
			{
				_AllowSpanning = value;
			}
		}

		/// <summary>
		/// Set to a new temp path by CreateFile and by MergeFiles on every call.
		/// </summary>
		[Category("Main"), Description("Temporary filename of the compressed file")]
		public string TempFilename
		{
			get
			{
				return _TempFilename;
			}
			set
			{
				_TempFilename = value;
			}
		}

		/// <summary>
		/// Bytes per part. SplitFile uses it only when AllowSpanning is true and the value is above
		/// 0.
		/// </summary>
		[Category("Main"), Description("Size of each file part")]
		public long SpanningSize
		{
			get
			{
				return _SpanningSize;
			}
			set
			{
				_SpanningSize = value;
			}
		}

		private FilesCollection _Files;
		private string _Filename;
		private string _Path;
		private bool _AllowSpanning;
		private long _SpanningSize;
		private string _TempFilename;


	}
}
