using System.IO;
namespace Alnotor.Marcyronia.SUZ.SUZModelV20
{
    /// <summary>
    /// A class for encapsulating uploaded file data.
    /// </summary>
    public class FileParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileParameter"/> class.
        /// </summary>
        /// <param name="data">The file data.</param>
        public FileParameter(System.IO.Stream data) : this(data, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FileParameter"/> class.
        /// </summary>
        /// <param name="data">The file data.</param>
        /// <param name="fileName">Name of the file.</param>
        public FileParameter(System.IO.Stream data, string fileName) : this(data, fileName, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FileParameter"/> class.
        /// </summary>
        /// <param name="data">The file data.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="contentType">Content type of the file</param>
        public FileParameter(System.IO.Stream data, string fileName, string contentType)
        {
            // The stream is stored by reference, not copied, so reading it later advances the
            // caller's stream too. Null is accepted for all three values, and the shorter
            // constructors pass null for the missing name and content type. A caller that rewinds
            // or disposes the stream before it is sent changes what gets uploaded.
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
