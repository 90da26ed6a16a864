/*
 * Typed list of File objects belonging to one CompressedFile. It raises FileChanged synchronously
 * after each Add, Replace or Remove made through its own methods. Clear and RemoveAt, inherited
 * from CollectionBase, raise nothing.
 */
using System;
using System.Collections;
using System.IO;

namespace Garrirel.Common.ZipLib
{
	public class FilesCollection : CollectionBase
	{
		private CompressedFile _WrappingFile;

		public FilesCollection(CompressedFile wrappingFile)
		{
			_WrappingFile = wrappingFile;
		}


		public void Add(File file)
		{
			this.List.Add(file);

			Raise_FileChanged(new FileEventArgs(file, FileEvent.FileAdded));
		}

		public void Add(string filename)
		{
			File file = new File(filename);

			this.Add(file);
		}

		/// <summary>
		/// An index at or past the end appends. For example, index 5 on a list of 2 items adds a
		/// third item.
		/// </summary>
		public void AddOrReplace(int index, File file)
		{
			if(index < 0) throw new IndexOutOfRangeException("Invalid index");
			
			if(index >= this.List.Count)
			{
				Add(file);

				return;
			}
			
			Replace(index, file);
		}

		/// <summary>
		/// The FileReplaced event carries only the new file.
		/// </summary>
		public void Replace(int index, File file)
		{
			if(index < 0 || index >= this.List.Count) throw new IndexOutOfRangeException("Invalid index");

			this.List[index] = file;

			Raise_FileChanged(new FileEventArgs(file, FileEvent.FileReplaced));
		}

		/// <summary>
		/// Does nothing and raises nothing when the file is not in the list. File does not override
		/// Equals, so matching is by reference.
		/// </summary>
		public void Remove(File file)
		{
			if(this.List.Contains(file))
			{
				this.List.Remove(file);

				Raise_FileChanged(new FileEventArgs(file, FileEvent.FileRemoved));
			}
		}

		public int IndexOf(File file)
		{
			return this.List.IndexOf(file);
		}

		public File this[int index]
		{
			get
			{
				if(index < 0 || index >= this.List.Count) throw new IndexOutOfRangeException("Invalid index");

				return (File)this.List[index];
			}
		}

		/// <summary>
		/// Walks backwards so each removal leaves the indexes still to visit unchanged.
		/// </summary>
		private void CheckAllFilesExist()
		{
			for(int i = this.List.Count - 1; i >= 0; i--)
			{
				File file = (File)this.List[i];

				if(System.IO.File.Exists(file.Filename) == false)
				{
					Remove(file);
				}
			}
		}


		public delegate void FilesChangedEvent(object sender, FileEventArgs e);
		public event FilesChangedEvent FileChanged;
		protected virtual void Raise_FileChanged(FileEventArgs e)
		{
			if ( FileChanged != null )
			{ 
				FileChanged(this, e);
			}
		}


	}
}
