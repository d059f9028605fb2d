/*
 * Pairs an image to upload with the label context that describes it, so that
 * LabelsSender.UploadLabel receives both as one boxed queue item.
 */
namespace MelleVia.Printing.Quality
{
    internal struct LabelImageUploadContext
    {
        public readonly UploadImageData UploadImageData;
        public readonly LabelUploadContext LabelUploadContext;
        
        public LabelImageUploadContext(UploadImageData uploadImageData, LabelUploadContext labelUploadContext)
        {
            UploadImageData = uploadImageData;
            LabelUploadContext = labelUploadContext;
        }
    }
}
