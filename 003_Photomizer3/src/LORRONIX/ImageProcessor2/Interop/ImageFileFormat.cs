/*
 * Image file formats, with Unknown as zero and therefore the default value.
 */
namespace LORRONIX.ImageProcessor2.Interop
{
    public enum ImageFileFormat {
        Unknown,
        Raw,
        Bmp,
        Icon,
        Png,
        Jpeg,
        Gif,
        Tiff,
        Jpeg_xr,
        RawForPhotomizer
    }
}
