/*
 * Keeps named processing profiles as files in a "Profiles" folder under the application data path,
 * one file per profile named after it with a ".p" extension. ProfileLoader is a lazily created
 * singleton. GetProfiles lists the stored names, and the existence, load, delete and save methods
 * each rebuild the same path from a name, so a name returned by GetProfiles can be passed straight
 * back to them. Each file holds one PROFILE_ELEMENT_CONTAINER written and read with
 * DataContractSerializer, whose list mixes the PROFILE_ELEMENT subclasses declared below.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Ralbevel.ApplicationUtils;


namespace PhotoMizer3.Utils
{
    public class ProfileLoader
    {
        #region Singleton Logic
        private static ProfileLoader _instance;

        private ProfileLoader()
        {
        }

        /// <summary>
        /// The first read creates the single instance and every later read returns that same
        /// object.
        /// </summary>
        public static ProfileLoader Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ProfileLoader();
                }
                return _instance;
            }
        }
        #endregion

        public IList<string> GetProfiles()
        {
            IDictionary<string, string> mappings = new Dictionary<string, string>();
            string applicationDataPath = AppHelper.Instance.ApplicationDataPath;
            var profilePath = Path.Combine(applicationDataPath, @"Profiles");

            // Only this method creates the folder, so a fresh install gets an empty list here
            // rather than a DirectoryNotFoundException from EnumerateFiles.
            if (!Directory.Exists(profilePath))
            {
                // If the directory does not exist create it
                Directory.CreateDirectory(profilePath);
            }

            // Only files directly in the folder are scanned. The suffix test is case-sensitive, so
            // "Holiday.p" yields "Holiday", while "Holiday.P" and "Holiday.png" are skipped.
            // GetFileNameWithoutExtension strips both the folder path and the ".p".
            var profiles = Directory.EnumerateFiles(profilePath).Where(file => file.EndsWith(".p")).Select(file => Path.GetFileNameWithoutExtension(file)).ToList();

            return profiles;
        }

        public bool ProfileExists(string name)
        {
            string applicationDataPath = AppHelper.Instance.ApplicationDataPath;
            // The name is used as given, so it must already be a valid file name with no
            // extension. "Holiday" maps to Profiles\Holiday.p.
            string fileName = Path.Combine(applicationDataPath, @"Profiles", name + ".p");

            return File.Exists(fileName);
        }

        public PROFILE_ELEMENT_CONTAINER LoadProfile(string name)
        {
            // A missing profile yields null instead of an exception, so callers must check the
            // result.
            if (ProfileExists(name))
            {
                string applicationDataPath = AppHelper.Instance.ApplicationDataPath;
                string fileName = Path.Combine(applicationDataPath, @"Profiles", name + ".p");

                using (var file = new FileStream(fileName, FileMode.Open))
                {
                    var jsonSerializer = new DataContractSerializer(typeof(PROFILE_ELEMENT_CONTAINER));
                    // The cast succeeds only when the file's root object is a container. The
                    // serializer builds each list entry as the subclass recorded in the file.
                    var container = (PROFILE_ELEMENT_CONTAINER) jsonSerializer.ReadObject(file);
                    return container;
                }
            }
            return null;
        }

        public void DeleteProfile(string name)
        {
            // Deleting a name that has no file does nothing.
            if (ProfileExists(name))
            {
                string applicationDataPath = AppHelper.Instance.ApplicationDataPath;
                string fileName = Path.Combine(applicationDataPath, @"Profiles", name + ".p");

                File.Delete(fileName);
            }
        }

        public void SaveProfile(string name, PROFILE_ELEMENT_CONTAINER container)
        {
            string applicationDataPath = AppHelper.Instance.ApplicationDataPath;
            string fileName = Path.Combine(applicationDataPath, @"Profiles", name + ".p");

            // FileMode.Create replaces any existing profile with the same name, so saving under an
            // existing name overwrites it without warning.
            using (var file = new FileStream(fileName, FileMode.Create))
            {
                var jsonSerializer = new DataContractSerializer(typeof(PROFILE_ELEMENT_CONTAINER));
                jsonSerializer.WriteObject(file, container);
            }
        }

        /// <summary>
        /// Elements is declared as a list of the base type, so the serializer only accepts the
        /// subclasses listed here. Any new element class must be added to this list before it can
        /// be saved or loaded.
        /// </summary>
        [KnownType(typeof (ProfileLoader.BORDER))]
        [KnownType(typeof (ProfileLoader.DISTORTION))]
        [KnownType(typeof (ProfileLoader.EFFECT_ANALOG))]
        [KnownType(typeof (ProfileLoader.EFFECT_BLACKWHITE))]
        [KnownType(typeof (ProfileLoader.NEGATIVE))]
        [KnownType(typeof (ProfileLoader.OPTIMIZE))]
        [KnownType(typeof (ProfileLoader.OUTPUT_FORMAT))]
        [KnownType(typeof (ProfileLoader.RED_EYES))]
        [KnownType(typeof (ProfileLoader.REPAIR))]
        [KnownType(typeof (ProfileLoader.RESIZE))]
        [KnownType(typeof (ProfileLoader.ROTATE))]
        [KnownType(typeof (ProfileLoader.TILT_SHIFT))]
        [DataContract]
        public class PROFILE_ELEMENT
        {
            /// <summary>
            /// Every element has this flag, so a step can be kept in a profile while switched off.
            /// </summary>
            [DataMember]
            public bool Enabled { get; set; }
        }

        [DataContract]
        public class OPTIMIZE : PROFILE_ELEMENT
        {
            [DataMember]
            public bool AutoOptimize { get; set; }

            [DataMember]
            public bool AutoColor { get; set; }

            [DataMember]
            public double OptimizeValue { get; set; }

            [DataMember]
            public double ColorValue { get; set; }

            [DataMember]
            public bool HDR { get; set; }
        }

        [DataContract]
        public class RED_EYES : PROFILE_ELEMENT
        {
            [DataMember]
            public double Strength { get; set; }
        }

        [DataContract]
        public class REPAIR : PROFILE_ELEMENT
        {
            [DataMember]
            public double ArtefactsValue { get; set; }

           [DataMember]
           public double ArtefactsBlendingIntensity { get; set; }
        }

        [DataContract]
        public class RESIZE : PROFILE_ELEMENT
        {
            [DataMember]
            public double Width { get; set; }

            [DataMember]
            public double Height { get; set; }

            /// <summary>
            /// Type and InterpolationType are stored as plain ints. The values they stand for are
            /// defined by whatever code reads this profile.
            /// </summary>
            [DataMember]
            public int Type { get; set; }

            [DataMember]
            public bool KeepProportions { get; set; }

            [DataMember]
            public bool Interpolation { get; set; }

            [DataMember]
            public int InterpolationType { get; set; }
        }

        [DataContract]
        public class ROTATE:PROFILE_ELEMENT
        {
            [DataMember]
            public double Angle { get; set; }
        }

        /// <summary>
        /// Only the inherited Enabled flag is stored, so this element just records whether the step
        /// is switched on.
        /// </summary>
        [DataContract]
        public class NEGATIVE : PROFILE_ELEMENT
        { }

        [DataContract]
        public class TILT_SHIFT : PROFILE_ELEMENT
        {
            [DataMember]
            public int Blur { get; set; }

            [DataMember]
            public int Decline { get; set; }

        }

        [DataContract]
        public class EFFECT_BLACKWHITE : PROFILE_ELEMENT
        {
            [DataMember]
            public string Effect { get; set; }
        }

        [DataContract]
        public class EFFECT_ANALOG : PROFILE_ELEMENT
        {
            [DataMember]
            public string Effect { get; set; }
        }

        [DataContract]
        public class DISTORTION : PROFILE_ELEMENT
        {
            [DataMember]
            public string Distortion { get; set; }

            [DataMember]
            public double Strength { get; set; }
        }

        [DataContract]
        public class BORDER : PROFILE_ELEMENT
        {
            [DataMember]
            public string Border { get; set; }
        }

        [DataContract]
        public class OUTPUT_FORMAT : PROFILE_ELEMENT
        {
            /// <summary>
            /// Stored as an int code, like the numeric choices in RESIZE.
            /// </summary>
            [DataMember]
            public int Format { get; set; }

            [DataMember]
            public double Quality { get; set; }
        }

        [DataContract]
        public class PROFILE_ELEMENT_CONTAINER
        {
            [DataMember]
            public List<PROFILE_ELEMENT> Elements { get; set; }

            /// <summary>
            /// The constructor gives newly built containers an empty list. DataContractSerializer
            /// does not run constructors when reading, so after a load Elements holds only what the
            /// file supplied.
            /// </summary>
            public PROFILE_ELEMENT_CONTAINER()
            {
                Elements = new List<PROFILE_ELEMENT>();
            }
        }
    }
}
