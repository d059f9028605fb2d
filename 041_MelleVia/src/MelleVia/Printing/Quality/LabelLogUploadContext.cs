/*
 * Carries the string returned by the image upload, together with the original label context, which
 * LabelsSender.UploadLog turns into one log record.
 */
namespace MelleVia.Printing.Quality
{
    internal struct LabelLogUploadContext
    {
        public readonly string UploadedLabelImageFileName;
        public readonly LabelUploadContext LabelUploadContext;

        public LabelLogUploadContext(string uploadedLabelImageFileName, LabelUploadContext labelUploadContext)
        {
            UploadedLabelImageFileName = uploadedLabelImageFileName;
            LabelUploadContext = labelUploadContext;
        }
    }
}
