using System.Runtime.CompilerServices;
using PhotoMizer3.Images;
using LORRONIX.ImageProcessor2.Interop;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class SavingTests
    {
        // SettingsViewModel (its WPF fields keep it from loading here) sets the save-as dialog's 1-based filter index from the output
        // format: BMP 1, JPEG 2, PNG 3, GIF 4, TIFF 5, JPEG XR 6. In both shipped languages the entry at that index names the
        // format's own extension and only that format's; every pattern of the open dialog's images entry is a format the engine reads.
        [Fact]
        public void SaveAsFilterEntryAtEachFormatsIndexNamesThatFormatAndOpenFilterNamesKnownFormats()
        {
            ImageFileFormat[] byFilterIndex = { ImageFileFormat.Bmp, ImageFileFormat.Jpeg, ImageFileFormat.Png, ImageFileFormat.Gif, ImageFileFormat.Tiff, ImageFileFormat.Jpeg_xr };
            var images = (ImagesViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ImagesViewModel));
            foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Translations"), "PhotoMizer3*.resources"))
            {
                System.Xml.Linq.XElement texts = System.Xml.Linq.XDocument.Load(file).Root;
                string[] save = ((string)texts.Element("SaveFileDialog_ImageFileFilter")).Split('|');
                Assert.Equal(2 * byFilterIndex.Length, save.Length);
                for (int index = 1; index <= byFilterIndex.Length; index++)
                {
                    images.TargetFileFormat = byFilterIndex[index - 1];
                    string[] patterns = save[2 * index - 1].Split(';');
                    Assert.Contains("*." + images.TargetFileFormatString, patterns);
                    Assert.All(patterns, pattern => Assert.Equal(images.TargetFileFormat, LORRONIX.ImageProcessor2.WPFInterop.GetFormatFromPath(pattern)));
                }
                string[] open = ((string)texts.Element("OpenFileDialog_ImageFileFilter")).Split('|');
                Assert.All(open[1].Split(';'), pattern => Assert.NotEqual(ImageFileFormat.Unknown, LORRONIX.ImageProcessor2.WPFInterop.GetFormatFromPath(pattern)));
            }
        }
    }
}
