/*
 * Pixel layouts named by channel order and bits per pixel; Unknown is zero, the default.
 */
namespace LORRONIX.ImageProcessor2.Interop
{
    public enum PixelFormat {
        Unknown,
        BW1,
        BW8,
        BW16,
        BGR24,
        BGR48,
        RGB24,
        RGB48,
        BGRA32,
        BGRA64,
        ARGB32,
        ARGB64,
        RGBA32,
        RGBA64
    }
}
