using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;
using PhotoMizer3.Images;
using IP2ViewModel;
using LORRONIX.ImageProcessor2.Interop;

namespace PhotoMizer3.Tests
{
    public class JobSettingsTests
    {
        // The image list's constructor creates the COM engine: the job settings get an image list built without it.
        private static ConvertJobViewModel NewJob(out ImagesViewModel images)
        {
            images = (ImagesViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ImagesViewModel));
            return new ConvertJobViewModel(images);
        }

        [Fact]
        public void OptimizeResizeAndRotateBuildTheirTransformsInOrder()
        {
            var job = NewJob(out var images);
            job.RotateIsEnabled = true;
            job.RotateValue = 90;
            job.IsResizeEnabled = true;
            job.ResizeTechnicalIsEnabled = true;
            job.ResizeParams = IP2RESIZEPARAMS.PIXEL;
            job.ResizeInterpolation = IP2INTERPOLATIONS.LANCZOS;
            job.ResizeScaleWidth = 800;
            job.ResizeScaleHeight = 600;
            job.OptimizeValue = 50;
            job.ColorValue = 20;
            job.OptimizeIsEnabled = true;

            string transforms = "<auto_enhancement strength=\"1\" strength_limiting=\"0.5\" color_correction=\"0.2\"/>"
                + "<resize height=\"600\" width=\"800\" filter=\"lanczos\"/><rotate angle=\"90\"/>";
            Assert.Equal(transforms, job.BuildTransformsXml(false));
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><frame type=\"image\"><transforms>" + transforms + "</transforms></frame>", images.CurrentXmlProfile);
        }

        [Fact]
        public void RepairOverItsSliderRangeGivesItsTransformAboveZero()
        {
            var job = NewJob(out _);
            job.ArtefactsValue = job.ArtefactsMaxValue;
            job.ArtefactsBlendingIntensity = job.ArtefactsMaxBlendingIntensity;
            job.ArtefactsIsEnabled = true;
            job.RepairIsEnabled = true;
            Assert.Equal("<noise_removal artefacts_level=\"50\" blending_factor=\"1\" blocksize=\"7\" quality=\"normal\"/>", job.BuildTransformsXml(false));
            job.ArtefactsValue = job.ArtefactsMinValue;
            Assert.Equal("", job.BuildTransformsXml(false));
        }

        [Fact]
        public void DisabledModulesBuildNothing()
        {
            var job = NewJob(out _);
            job.RotateValue = 90;
            job.ResizeTechnicalIsEnabled = true;
            job.ResizeScaleWidth = 50;
            job.OptimizeValue = 50;
            job.RotateIsEnabled = true;
            job.RotateValue = 0;
            Assert.Equal("", job.BuildTransformsXml(false));
        }

        [Fact]
        public void CutGivesItsRectangleAndResetClearsIt()
        {
            var job = NewJob(out _);
            job.SetCut(10, 20, 300, 200);
            Assert.Equal("<crop_to_rectangle x=\"10\" y=\"20\" width=\"300\" height=\"200\" px=\"1\"/>", job.BuildTransformsXml(true));
            job.CutIsEnabled = false;
            Assert.Equal(0, job.CutWidth);
            Assert.Equal("", job.BuildTransformsXml(false));
        }

        [Fact]
        public void RedEyesListEveryEyeInWholePixelsAndAreSkippedWithoutEffects()
        {
            var job = NewJob(out _);
            job.RedEyesIntensity = 80;
            job.RedEyesBorderWidth = 3;
            job.RedEyesValues.Add(new ConvertJobViewModel.RedEyeValue { X = 10.7, Y = 20.2, RadiusX = 4.9, RadiusY = 5 });
            job.RedEyesValues.Add(new ConvertJobViewModel.RedEyeValue { X = 30, Y = 40, RadiusX = 6, RadiusY = 6 });
            job.RedEyesIsEnabled = true;
            Assert.Equal("<red_eye_removal intensity=\"0.8\" border_width=\"3\">"
                + "<red_eye x=\"10\" y=\"20\" radiusx=\"4\" radiusy=\"5\"/><red_eye x=\"30\" y=\"40\" radiusx=\"6\" radiusy=\"6\"/>"
                + "</red_eye_removal>", job.BuildTransformsXml(false));
            Assert.Equal("", job.BuildTransformsXml(true));
        }

        [Fact]
        public void EveryModuleTogetherGivesWellFormedXml()
        {
            var job = NewJob(out var images);
            job.ArtefactsValue = 40;
            job.ArtefactsBlendingIntensity = 70;
            job.ArtefactsIsEnabled = true;
            job.RepairIsEnabled = true;
            job.AutoColorIsEnabled = true;
            job.HDRIsEnabled = true;
            job.OptimizeIsEnabled = true;
            job.RedEyesValues.Add(new ConvertJobViewModel.RedEyeValue { X = 1, Y = 2, RadiusX = 3, RadiusY = 4 });
            job.RedEyesIsEnabled = true;
            job.TiltShiftIsTechnicalEnabled = true;
            job.NegativeIsEnabled = true;
            job.InvertNegativeIsEnabled = true;
            job.SetCut(1, 2, 3, 4);
            job.ResizeTechnicalIsEnabled = true;
            job.ResizeScaleWidth = 50;
            job.IsResizeEnabled = true;
            job.RotateValue = 180;
            job.RotateIsEnabled = true;
            job.SelectedBlackWhiteEffect = job.BlackWhiteEffects[0];
            job.IsBlackWhiteEffectEnabled = true;
            job.SelectedAnalogEffect = job.AnalogEffects[0];
            job.IsAnalogEffectEnabled = true;
            job.SelectedDistortionEffect = job.DistortionEffects[1];
            job.IsDistortionEffectEnabled = true;
            job.SelectedBorder = job.Borders[0];
            job.BordersIsEnabled = true;

            var transforms = System.Xml.Linq.XDocument.Parse(images.CurrentXmlProfile).Root.Elements().Single().Elements().Select(e => e.Name.LocalName);
            Assert.Equal(new[] { "noise_removal", "auto_enhancement", "auto_enhancement", "red_eye_removal", "tilt_shift", "invert_negative",
                "crop_to_rectangle", "zoom", "rotate", "kodakplusx125", "agfaoptima", "grain_fat" }, transforms);
        }
    }

    public class ImageListTests
    {
        [Fact]
        public void OpenFileFilterTakesImagesInLowerOrUpperCaseOnly()
        {
            var images = (ImagesViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ImagesViewModel));
            images.OpenFileFilterDirectory = ImagesViewModel.ImageExtensions;
            MethodInfo matches = typeof(ImagesViewModel).GetMethod("MatchesOpenFileFilter", BindingFlags.Instance | BindingFlags.NonPublic);
            bool Matches(string path) => (bool)matches.Invoke(images, new object[] { path });
            Assert.True(Matches(@"C:\Pictures\holiday.jpg"));
            Assert.True(Matches(@"C:\Pictures\HOLIDAY.JPG"));
            Assert.True(Matches(@"C:\Pictures\raw\img_0001.cr2"));
            Assert.False(Matches(@"C:\Pictures\notes.txt"));
            Assert.False(Matches(@"C:\Pictures\holiday.jpg.bak"));
        }
    }

    public class ImageMetadataTests
    {
        private class Metadata : IImageMetadata
        {
            public void GetAllData(IMetadataVisitor visitor)
            {
                visitor.VisitDateTime("System.Photo.DateAcquired", 0, 0, 0, 0, 0, 0);
                visitor.VisitDateTime("System.Photo.DateTaken", 2014, 7, 13, 21, 0, 5);
                visitor.VisitString("System.Photo.CameraModel", "EOS 600D");
                visitor.VisitUInt32("System.Image.HorizontalSize", 5184);
                visitor.VisitUInt32("System.Image.VerticalSize", 3456);
                visitor.VisitString("System.Photo.Orientation", "1");
            }
            public void GetValue(string key, IMetadataVisitor visitor) { }
            public void RemoveValue(string key) { }
            public bool ContainsValue(string key) { return false; }
            public IMetadataVisitor SetData() { return null; }
            public uint CountData() { return 6; }
            public void RemoveAll() { }
            public IImageMetadata Clone() { return this; }
        }

        [Fact]
        public void MetadataOfTheEngineFillsTheImagesDetails()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[2048]);
            var image = new ImageViewModel { File = new System.Uri(file) };
            image.MetaData = new Metadata();
            Assert.Equal(new System.DateTime(2014, 7, 13, 21, 0, 5), image.MetaCaptured);
            Assert.Equal("EOS 600D", image.MetaCamera);
            Assert.Equal(5184u, image.MetaWidth);
            Assert.Equal(3456u, image.MetaHeight);
            Assert.Equal("5184 x 3456", image.MetaResolutionString);
            Assert.Equal(2048L, image.MetaSize);
            Assert.Null(image.MetaGeoLatitude);
            File.Delete(file);
        }
    }
}
