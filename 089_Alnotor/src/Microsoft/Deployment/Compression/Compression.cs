using System;
using System.IO;

namespace Microsoft.Deployment.Compression
{
	/// <summary>
	/// Represents the compression level of a file in an Archive.
	/// </summary>
	public enum CompressionLevel
	{
		/// <summary>
		/// No compression
		/// </summary>
		None = 0,

		/// <summary>
		/// Minimum compression - fast
		/// </summary>
		Min = 1,

		/// <summary>
		/// Normal compression
		/// </summary>
		Normal = 6,

		/// <summary>
		/// Maximum compression - takes longer to create and decompress
		/// </summary>
		Max = 10

	}

	/// <summary>
	/// Represents progess while packing and unpacking streams
	/// </summary>
	public enum ArchiveProgressType
	{
		/// <summary>
		/// When a packing or unpacking operation starts
		/// </summary>
		StartFile = 0,

		/// <summary>
		/// While a packing or upacking operation is in progress
		/// </summary>
		PartialFile = 1,

		/// <summary>
		/// When a packing or unpacking operation completes
		/// </summary>
		FinishFile = 2,

		/// <summary>
		/// When work on an archive starts
		/// </summary>
		StartArchive = 3,

		/// <summary>
		/// While work on an archive is in progress
		/// </summary>
		PartialArchive = 4,

		/// <summary>
		/// When work on an archive completes
		/// </summary>
		FinishArchive = 5
	}

	/// <summary>
	/// Packing asks this context for every stream it uses. Each stream opened here is handed back
	/// through the matching Close method, so the context decides when it is disposed.
	/// </summary>
	public interface IPackStreamContext
	{
		string GetArchiveName(int archiveNumber);								// -> file name for archive number
		/// <summary>
		/// When truncate is false, an archive that already exists is opened without truncation.
		/// </summary>
		Stream OpenArchiveWriteStream(int archiveNumber, string archiveName,	// -> write stream for the archive
									  bool truncate,							//    truncate archive if exists
									  CompressionEngine compressionEngine);		//    engine that will be writing
		void CloseArchiveWriteStream(int archiveNumber, string archiveName,		// -> close the write stream
									  Stream stream);

		/// <summary>
		/// Attributes and last write time come back with the stream so they can be stored in the
		/// archive.
		/// </summary>
		Stream OpenFileReadStream(string path,									// -> read stream for the file
			out FileAttributes attributes,										// <- file attributes
			out DateTime lastWriteTime);										// <- file last write time

		void CloseFileReadStream(string path,									// -> close the read stream
									  Stream stream);
		/// <summary>
		/// Lets the context pass named options to the engine; the option names and parameters are
		/// set by the caller.
		/// </summary>
		object GetOption(string optionName , object[] parameters);				// -> get option to pass to engine 
	}

	/// <summary>
	/// Unpacking mirrors packing: every stream opened here is returned through its Close method.
	/// </summary>
	public interface IUnpackStreamContext
	{
		Stream OpenArchiveReadStream(int archiveNumber, string archiveName,		// -> read stream for the archive
										CompressionEngine compressionEngine);	//    engine that will be reading
		void CloseArchiveReadStream(int archiveNumber, string archiveName,	// -> call when done with read stream
									   Stream stream);

		/// <summary>
		/// fileSize gives the extracted length ahead of writing.
		/// </summary>
		Stream OpenFileWriteStream(string path, long fileSize,				// -> write stream for extracted file
			DateTime lastWriteTime);										// ->   set last write time on stream
		/// <summary>
		/// Attributes and last write time arrive at close time, after the content has been written.
		/// </summary>
		void CloseFileWriteStream(string path, Stream stream,
			FileAttributes attributes, DateTime lastWriteTime);
	}
}
