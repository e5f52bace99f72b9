/*
 * Declares assembly-level attributes that each store one value passed to their constructor and
 * expose it through a get-only property. The values are not read here; they can only be read by
 * reflecting over an assembly's custom attributes. The enum types used by several of them are
 * defined elsewhere in the namespace.
 */
using Ralbevel.ApplicationUtils;
using System;
using System.Reflection;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Only AttributeTargets.Assembly is allowed, and AllowMultiple is not set, so it defaults to
    /// false. Applying any of these attributes twice to the same assembly is therefore a compile
    /// error.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyTranslationProvider : Attribute
    {
        TRANSLATION_PROVIDER providerTranslationProvider;

        /// <summary>
        /// The constructor is the only place the value is set, because the property has no setter.
        /// Attribute arguments must be compile-time constants, such as enum members here.
        /// </summary>
        public AssemblyTranslationProvider(TRANSLATION_PROVIDER translationProvider)
        {
            providerTranslationProvider = translationProvider;
        }

        public TRANSLATION_PROVIDER TranslationProvider
        {
            get { return providerTranslationProvider; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyEMRegSysVersionAttribute : Attribute
    {
        EMREGSYSMODEL emregsysVersion;

        public AssemblyEMRegSysVersionAttribute(EMREGSYSMODEL version)
        {
            emregsysVersion = version;
        }

        public EMREGSYSMODEL EMRegSysVersion
        {
            get { return emregsysVersion; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyHDX4VideoSitesVersionAttribute : Attribute
    {
        HDX4VIDEOSITESVERSION hdx4videositesVersion;

        public AssemblyHDX4VideoSitesVersionAttribute(HDX4VIDEOSITESVERSION version)
        {
            hdx4videositesVersion = version;
        }

        public HDX4VIDEOSITESVERSION HDX4VideoSitesVersion
        {
            get { return hdx4videositesVersion; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblySearchForUpdateAttribute : Attribute
    {
        bool bSearchForUpdate;

        /// <summary>
        /// The parameter has the same name as the field, so the assignment needs this to reach the
        /// field.
        /// </summary>
        public AssemblySearchForUpdateAttribute(bool bSearchForUpdate)
        {
            this.bSearchForUpdate = bSearchForUpdate;
        }

        public bool SearchForUpdate
        {
            get { return this.bSearchForUpdate; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyUpdateProfilesAttribute : Attribute
    {
        bool bUpdateProfiles;

        public AssemblyUpdateProfilesAttribute(bool bUpdateProfiles)
        {
            this.bUpdateProfiles = bUpdateProfiles;
        }

        public bool UpdateProfiles
        {
            get { return this.bUpdateProfiles; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyEMRegSysFreeDemoDays : Attribute
    {
        int days;

        /// <summary>
        /// No range check is made, so zero or a negative count is stored and returned as given.
        /// </summary>
        public AssemblyEMRegSysFreeDemoDays(int days)
        {
            this.days = days;
        }

        public int EMRegSysFreeDemoDays
        {
            get { return days; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyEMRegSysRegisteredDemoDays : Attribute
    {
        int days;

        public AssemblyEMRegSysRegisteredDemoDays(int days)
        {
            this.days = days;
        }

        public int EMRegSysRegisteredDemoDays
        {
            get { return days; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblySetupUpgradeCode : Attribute
    {
        string setupUpgradeCode;

        /// <summary>
        /// The string is kept as given, including null or empty, and is not validated.
        /// </summary>
        public AssemblySetupUpgradeCode(string setupUpgradeCode)
        {
            this.setupUpgradeCode = setupUpgradeCode;
        }

        public string SetupUpgradeCode
        {
            get { return setupUpgradeCode; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyUseFeaturesAttribute : Attribute
    {
        USE_FEATURES[] useFeatures;

        /// <summary>
        /// Because of params, applying the attribute with no arguments gives an empty array rather
        /// than null.
        /// </summary>
        public AssemblyUseFeaturesAttribute(params USE_FEATURES[] useFeatures)
        {
            this.useFeatures = useFeatures;
        }

        /// <summary>
        /// The property returns the stored array itself, not a copy, so changes to its elements
        /// show through this instance.
        /// </summary>
        public USE_FEATURES[] UseFeatures
        {
            get { return useFeatures; }
        }
    }
}
