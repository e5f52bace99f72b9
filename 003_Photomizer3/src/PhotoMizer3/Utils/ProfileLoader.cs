/*
 * Holds the settings of a processing profile as plain data: a container keeps an ordered list
 * typed as the shared base, and each subclass carries the options of one kind of step, from resize
 * and rotate to effects, borders and output format. The classes have no behaviour, so whoever
 * reads the list has to test each entry's runtime type to reach its settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using IP2ViewModel;
using PhotoMizer3.ViewModel;

namespace PhotoMizer3.Utils
{
    public partial class ProfileLoader
    {
        public class PROFILE_ELEMENT_CONTAINER
        {
            /// <summary>
            /// Typed as the base class, so one list can hold any mix of step subclasses in their
            /// order.
            /// </summary>
            public List<PROFILE_ELEMENT> Elements;

            public PROFILE_ELEMENT_CONTAINER()
            {
                // Starts empty rather than null, so entries can be added or counted without a null
                // check.
                Elements = new List<PROFILE_ELEMENT>();
            }
        }

        public class PROFILE_ELEMENT
        {
            /// <summary>
            /// XmlSerializer, whose namespace is imported, can only create types that have a public
            /// parameterless constructor, which every class here declares.
            /// </summary>
            public PROFILE_ELEMENT() { }

            /// <summary>
            /// Nullable, so it has three states; null is distinct from false and has to be handled
            /// on its own.
            /// </summary>
            public bool? Enabled { get; set; }
        }

        public class OPTIMIZE : PROFILE_ELEMENT
        {
            public bool HDR { get; set; }
            public bool AutoOptimize { get; set; }
            public double OptimizeValue { get; set; }
            public bool AutoColor { get; set; }
            public double ColorValue { get; set; }

            public OPTIMIZE() { }
        }

        public class RED_EYES : PROFILE_ELEMENT
        {
            public double Strength { get; set; }

            public RED_EYES() { }
        }

        public class REPAIR : PROFILE_ELEMENT
        {
            public double ArtefactsValue { get; set; }
            public double ArtefactsBlendingIntensity { get; set; }

            public REPAIR() { }
        }

        public class RESIZE : PROFILE_ELEMENT
        {
            /// <summary>
            /// Only these two resize settings are nullable; the others fall back to 0 or false when
            /// never assigned.
            /// </summary>
            public int? Type { get; set; }
            public bool? Interpolation { get; set; }
            public int InterpolationType { get; set; }
            public bool KeepProportions { get; set; }
            public double Height { get; set; }
            public double Width { get; set; }

            public RESIZE() { }
        }

        public class ROTATE : PROFILE_ELEMENT
        {
            public double? Angle { get; set; }

            public ROTATE() { }
        }

        public class TILT_SHIFT : PROFILE_ELEMENT
        {
            public int? Blur { get; set; }
            public double? Decline { get; set; }

            public TILT_SHIFT() { }
        }

        public class NEGATIVE : PROFILE_ELEMENT
        {
            /// <summary>
            /// Carries no settings of its own; only the inherited Enabled flag and its place in the
            /// list.
            /// </summary>
            public NEGATIVE() { }
        }

        public class EFFECT_BLACKWHITE : PROFILE_ELEMENT
        {
            public string Effect { get; set; }

            public EFFECT_BLACKWHITE() { }
        }

        public class EFFECT_ANALOG : PROFILE_ELEMENT
        {
            public string Effect { get; set; }

            public EFFECT_ANALOG() { }
        }

        public class DISTORTION : PROFILE_ELEMENT
        {
            public string Distortion { get; set; }
            public double? Strength { get; set; }

            public DISTORTION() { }
        }

        public class BORDER : PROFILE_ELEMENT
        {
            public string Border { get; set; }

            public BORDER() { }
        }

        public class OUTPUT_FORMAT : PROFILE_ELEMENT
        {
            public int Format { get; set; }
            /// <summary>
            /// A plain double with no range check, so any bound has to be applied by the code that
            /// uses it.
            /// </summary>
            public double Quality { get; set; }

            public OUTPUT_FORMAT() { }
        }
    }
}
