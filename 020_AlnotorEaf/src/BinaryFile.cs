using System;
using System.Data.Linq;
using System.IO;

namespace Alnotor.Eaf
{
	/// <summary>
	/// Represents a file stored in the database.
	/// </summary>
	[System.Runtime.InteropServices.Guid( "E7433DDF-78E7-46a6-8FCD-27212F08C008" )]
	public class BinaryFile : EntityObject
	{
		/// <summary>
		/// Initializes an empty file.
		/// </summary>
		public BinaryFile()
		{
		}

		/// <summary>
		/// Null for database-hosted files; non-null for files bound to disk. The two modes are
		/// decided once in the constructor.
		/// </summary>
		string localPath;

		/// <summary>
		/// Binds to a local file.
		/// </summary>
		/// <param name="localPath">Relative or absolute path to a file; you should not use absolute paths.</param>
		/// <param name="uri">The URI of a database connection to create a dummy file entity for use in queries only.</param>
		public BinaryFile( string localPath, EafUri uri )
			: base(uri)
		{
			// Relative paths resolve against the application base directory, not the current
			// working directory.
			if (Path.IsPathRooted(localPath))
				this.localPath = localPath;
			else
				this.localPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, localPath);
		}

		/// <summary>
		/// Creates a file with given contents.
		/// </summary>
		/// <param name="data">File contents.</param>
		public BinaryFile( byte[] data )
		{
			SetValue( "Data", new Binary( data ) );
		}

		/// <summary>
		/// Gets the UID.
		/// </summary>
		public new Guid Uid
		{
			get
			{
				return base.Uid;
			}
		}

		/// <summary>
		/// Gets whether the file is hosted locally.
		/// </summary>
		public bool IsLocalFile
		{
			get
			{
				return localPath!=null;
			}
		}

		/// <summary>
		/// Local file path, if present.
		/// </summary>
		public string LocalPath
		{
			get
			{
				return localPath;
			}
		}

		/// <summary>
		/// Gets whether the file is hosted in the database.
		/// </summary>
		public bool IsDatabaseHostedFile
		{
			get
			{
				return localPath==null;
			}
		}

		/// <summary>
		/// File data.
		/// </summary>
		public Binary Data
		{
			get
			{
				if (localPath==null)
					return GetValue( "Data" ) as Binary;
				else
				{
					// Disk contents are read once and cached; later changes to the file on disk
					// are not seen.
					if (localBinaryData==null)
						using (FileStream dataStream = new FileStream(localPath, FileMode.Open, FileAccess.Read))
						{
							byte[] buffer = new byte[dataStream.Length];
							// A single Read is relied on to fill the whole buffer; the cast limits
							// files to int.MaxValue bytes.
							dataStream.Read( buffer, 0, (int)dataStream.Length);
							localBinaryData = new Binary(buffer);
						}
					return localBinaryData;
				}
			}
			set
			{
				if (localPath==null)
					SetValue( "Data", value );
				else
					localBinaryData = value;
			}
		}
		Binary localBinaryData;

		/// <summary>
		/// Commits a database-hosted file or writes the data of a local file to disk.
		/// </summary>
		public void Save()
		{
			if (localPath==null)
				Commit();
			else
			{
				// FileMode.Create overwrites an existing file.
				using (FileStream stream = new FileStream(localPath, FileMode.Create))
				{
					stream.Write(localBinaryData.ToArray(), 0, localBinaryData.Length);
				}
			}
		}

		public void Delete()
		{
			base.Delete();
		}
	}
}
