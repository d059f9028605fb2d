using System.IO;
namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Holds a stream with an optional file name and content type for upload. The stream is kept as
    /// given, so the caller stays responsible for its position and for disposing it.
    /// </summary>
    public class FileParameter
    {

        public FileParameter(System.IO.Stream data) : this(data, null)
        {
        }

        public FileParameter(System.IO.Stream data, string fileName) : this(data, fileName, null)
        {
        }

        /// <summary>
        /// Null file name or content type is stored as is; nothing here checks the stream either.
        /// </summary>
        public FileParameter(System.IO.Stream data, string fileName, string contentType)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        /// <summary>
        /// Gets the file data.
        /// </summary>
        /// <value>The file data.</value>
        public System.IO.Stream Data { get; private set; }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the content type.
        /// </summary>
        /// <value>The content type.</value>
        public string ContentType { get; private set; }
    }
}
