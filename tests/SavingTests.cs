using System.Runtime.CompilerServices;
using HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF;
using LORRONIX.ImageProcessor2.Interop;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class SavingTests
    {
        // The convert's file name takes its extension from the output format the settings chose (the image list's TargetFileFormat).
        [Theory]
        [InlineData(ImageFileFormat.Jpeg, "jpg")]
        [InlineData(ImageFileFormat.Png, "png")]
        [InlineData(ImageFileFormat.Bmp, "bmp")]
        [InlineData(ImageFileFormat.Gif, "gif")]
        [InlineData(ImageFileFormat.Tiff, "tiff")]
        [InlineData(ImageFileFormat.Jpeg_xr, "wdp")]
        public void OutputFormatGivesTheFileExtension(ImageFileFormat format, string extension)
        {
            var images = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)RuntimeHelpers.GetUninitializedObject(typeof(MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK));
            images.TargetFileFormat = format;
            Assert.Equal(extension, images.TargetFileFormatString);
        }
    }
}
