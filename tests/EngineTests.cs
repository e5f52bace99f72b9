using System;
using System.Collections.Generic;
using System.Reflection;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class EngineTests
    {
        // Answers the engine's params and metadata interfaces from a dictionary, as the engine would.
        public class Values : DispatchProxy
        {
            public Dictionary<string, object> Data = new Dictionary<string, object>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "SetValue": Data[(string)args[0]] = args[1]; return null;
                    case "ContainsValue": return Data.ContainsKey((string)args[0]);
                    case "GetValue": ((IMetadataVisitor)args[1]).VisitFloat64((string)args[0], (double)Data[(string)args[0]]); return null;
                    default: throw new NotSupportedException(method.Name);
                }
            }
        }

        [Theory]
        [InlineData("/photos/Holiday.JPG", ImageFileFormat.Jpeg)]
        [InlineData("/photos/notes.txt", ImageFileFormat.Unknown)]
        [InlineData("/photos/noextension", ImageFileFormat.Unknown)]
        public void FormatFollowsTheFileExtension(string path, ImageFileFormat format)
        {
            Assert.Equal(format, WPFInterop.GetFormatFromPath(new Uri("file://" + path).LocalPath));
        }

        [Theory]
        [InlineData(0.85f, ".850")]
        [InlineData(1f, "BEST")]
        public void JpegQualityIsEncodedForTheEngine(float ratio, string quality)
        {
            IParamsContainer parameters = DispatchProxy.Create<IParamsContainer, Values>();
            WPFInterop.EncodeCompressionQuality(parameters, ratio);
            Assert.Equal(quality, ((Values)(object)parameters).Data["JPEGQuality"]);
        }

        [Fact]
        public void ResolutionIsReadFromTheDpiKeys()
        {
            IImageMetadata metadata = DispatchProxy.Create<IImageMetadata, Values>();
            ((Values)(object)metadata).Data["System.Image.HorizontalResolution"] = 300.0;
            ((Values)(object)metadata).Data["System.Image.VerticalResolution"] = 150.0;

            WPFInterop.Resolution resolution = new ResolutionReader(metadata).Resolution;
            Assert.Equal(300.0, resolution.DpiX);
            Assert.Equal(150.0, resolution.DpiY);

            resolution = new ResolutionReader(DispatchProxy.Create<IImageMetadata, Values>()).Resolution;
            Assert.Equal(0.0, resolution.DpiX);
        }
    }
}
