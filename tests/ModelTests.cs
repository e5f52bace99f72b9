using System.IO;
using System.Runtime.Serialization;
using Xunit;
using P = PhotoMizer3.Utils.ProfileLoader;

namespace PhotoMizer3.Tests
{
    public class ProfileTests
    {
        // ProfileLoader's file paths come from AppHelper, whose static init needs WPF: the profile goes through
        // the serializer SaveProfile/LoadProfile use on their file stream.
        [Fact]
        public void ProfileWithEveryElementIsLoadedBackEqual()
        {
            var saved = new P.PROFILE_ELEMENT_CONTAINER();
            saved.Elements.Add(new P.OPTIMIZE { Enabled = true, AutoOptimize = true, AutoColor = false, OptimizeValue = 40, ColorValue = 60, HDR = true });
            saved.Elements.Add(new P.RED_EYES { Enabled = true, Strength = 70 });
            saved.Elements.Add(new P.REPAIR { Enabled = true, ArtefactsValue = 30, ArtefactsBlendingIntensity = 80 });
            saved.Elements.Add(new P.RESIZE { Enabled = true, Width = 640, Height = 480, Type = 1, KeepProportions = true, Interpolation = true, InterpolationType = 5 });
            saved.Elements.Add(new P.ROTATE { Enabled = true, Angle = 90 });
            saved.Elements.Add(new P.TILT_SHIFT { Enabled = true, Blur = 12, Decline = 34 });
            saved.Elements.Add(new P.NEGATIVE { Enabled = true });
            saved.Elements.Add(new P.EFFECT_BLACKWHITE { Enabled = true, Effect = "SEPIA" });
            saved.Elements.Add(new P.EFFECT_ANALOG { Enabled = true, Effect = "LOMO_FI" });
            saved.Elements.Add(new P.DISTORTION { Enabled = true, Distortion = "DISTORTION_GRAIN_FAT", Strength = 25 });
            saved.Elements.Add(new P.BORDER { Enabled = true, Border = "BORDERS_FILM_0001" });
            saved.Elements.Add(new P.OUTPUT_FORMAT { Enabled = true, Format = 5, Quality = 85 });

            var serializer = new DataContractSerializer(typeof(P.PROFILE_ELEMENT_CONTAINER));
            var file = new MemoryStream();
            serializer.WriteObject(file, saved);
            file.Position = 0;
            var loaded = (P.PROFILE_ELEMENT_CONTAINER)serializer.ReadObject(file);

            Assert.Equal(saved.Elements.Count, loaded.Elements.Count);
            for (int i = 0; i < saved.Elements.Count; i++)
            {
                Assert.Equal(saved.Elements[i].GetType(), loaded.Elements[i].GetType());
                foreach (var property in saved.Elements[i].GetType().GetProperties())
                    Assert.Equal(property.GetValue(saved.Elements[i]), property.GetValue(loaded.Elements[i]));
            }
        }
    }
}
