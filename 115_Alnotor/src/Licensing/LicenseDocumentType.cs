/*
 * Holds a license document type's id, its display name and whether uploading it is forbidden.
 */
namespace Alnotor.Licensing
{
    public class LicenseDocumentType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool UploadForbidden { get; set; }
    }
}
