/*
 * Stores image attachments for a document as files under PathConfiguration.DocumentsPath. Each
 * document gets a folder named from its type name and id, passed through FileNameNormalizer, plus
 * a "Local" subfolder inside it. Add writes into the Local subfolder, and GetAttachmentPath looks
 * there before the shared folder. The static helpers have overloads for Document and
 * DocumentDescription that build the same names, so both resolve to the same folders.
 */
using System;
using System.IO;

using Alnotor.DataCollection;
using Alnotor.Compact.Common;

namespace Alnotor.Warehouse
{
    [Alnotor.Intellisense(true)]
    public class DocumentAttachments
    {
        Document document;

        public DocumentAttachments(Document doc)
        {
            document = doc;
        }

        public bool Add(Picture pic)
        {
            return Add(pic, "");
        }

        /// <summary>
        /// Returns the result of Picture.Save. Any exception, including one from creating the
        /// folder, is logged and turned into false. Without a name, a new GUID with ".jpg" is used.
        /// </summary>
        public bool Add(Picture pic, string attachmentFileName)
        {
            bool result = false;
            try
            {
                if (String.IsNullOrEmpty(attachmentFileName))
                {
                    attachmentFileName = System.Guid.NewGuid().ToString() + ".jpg";
                }
                // The absolute Local folder is created first so that Save has an existing
                // directory to write into.
                string path = GetLocalAttachmentsFolderName(document, true);
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                string filename = Path.Combine(path, attachmentFileName);

                System.Drawing.Imaging.ImageFormat imageFormat;
                
                // The format follows the extension, compared in lower case. For example,
                // "scan.PNG" is saved as PNG, while "scan.tif" or a name with no extension is
                // saved as JPEG and keeps its own name.
                switch (Path.GetExtension(attachmentFileName).ToLower())
                {
                    case ".bmp":
                        imageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                        break;
                    case ".gif":
                        imageFormat = System.Drawing.Imaging.ImageFormat.Gif;
                        break;
                    case ".png":
                        imageFormat = System.Drawing.Imaging.ImageFormat.Png;
                        break;
                    default:
                        imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                        break;
                }

                result = pic.Save(filename, imageFormat);
            }
            catch (Exception x)
            {
                Log.Write("DocumentAttachments.Add", x);
                result = false;
            }

            return result;
        }

        [Intellisense(false)]
        public static string GetAttachmentsFolderName(Document doc, bool absolute)
        {
            // For example, type "Invoice" with id 42 gives "Invoice_42" before normalization. When
            // absolute is false, the name is returned relative to DocumentsPath.
            string path = FileNameNormalizer.NormalizeFileNameString(doc.DocumentTypeName + "_" + doc.Id);
            if (!absolute)
                return path;

            return Path.Combine(PathConfiguration.DocumentsPath, path);
        }

        [Intellisense(false)]
        public static string GetLocalAttachmentsFolderName(Document doc, bool absolute)
        {
            string path = FileNameNormalizer.NormalizeFileNameString(doc.DocumentTypeName + "_" + doc.Id);
            path = Path.Combine(path, "Local");
            if (!absolute)
                return path;

            return Path.Combine(PathConfiguration.DocumentsPath, path);
        }

        [Intellisense(false)]
        public static string GetAttachmentsFolderName(DocumentDescription doc, bool absolute)
        {
            string path = FileNameNormalizer.NormalizeFileNameString(doc.DocumentTypeName + "_" + doc.Id);
            if (!absolute)
                return path;

            return Path.Combine(PathConfiguration.DocumentsPath, path);
        }

        [Intellisense(false)]
        public static string GetLocalAttachmentsFolderName(DocumentDescription doc, bool absolute)
        {
            string path = FileNameNormalizer.NormalizeFileNameString(doc.DocumentTypeName + "_" + doc.Id);
            path = Path.Combine(path, "Local");
            if (!absolute)
                return path;

            return Path.Combine(PathConfiguration.DocumentsPath, path);
        }

        [Intellisense(false)]
        public static string GetAttachmentPath(Document doc, string pathPart)
        {
            string localPath = GetLocalAttachmentsFolderName(doc, true);
            if (!String.IsNullOrEmpty(localPath) && Directory.Exists(localPath))
            {
                string localFile = Path.Combine(localPath, pathPart);
                if (File.Exists(localFile))
                    return localFile;
            }

            string path = GetAttachmentsFolderName(doc, true);

            if (!String.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                string filename = Path.Combine(path, pathPart);
                if (File.Exists(filename))
                    return filename;
            }

            return "";
        }

        [Intellisense(false)]
        public static string[] GetLocalAttachments(Document doc)
        {
            string path = GetLocalAttachmentsFolderName(doc, true);

            if (Directory.Exists(path))
                return Directory.GetFiles(path);

            return new string[] { };
        }

        [Intellisense(false)]
        public static string[] GetLocalAttachments(DocumentDescription doc)
        {
            string path = GetLocalAttachmentsFolderName(doc, true);

            if (Directory.Exists(path))
                return Directory.GetFiles(path);

            return new string[] { };
        }
    }
}
