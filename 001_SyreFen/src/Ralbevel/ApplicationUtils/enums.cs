using System;

namespace Ralbevel.ApplicationUtils
{
    public enum USE_FEATURES
    {
        USE_PRODUCTID_FOR_SETTINGS = 0x00000000,

        USE_PRODUCTCODE_FOR_SETTINGS = 0x00000001

    }

    [Flags]
    public enum Options
    {
        /// <summary>
        /// Do not show a MessageBox.
        /// </summary>
        HideMessages = 0x00000001,

        /// <summary>
        /// Do not display a company logo in dialog header.
        /// </summary>
        HideCompanyLogoInDialogHeader = 0x00000002,

        SkipUpdatesearch = 0x00000004
    }

    public enum EMREGSYSMODEL
    {
        EMRegSysModelUnkown = 0,
        EMRegSysModelSerialWithDuration = 1,
        EMRegSysModelFeatureFlags = 2,
        EMRegSysModelFeatureFlagsEx = 3,
        EMRegSysModelVersion4 = 4,
        RegSys4 = EMRegSysModelVersion4,
        EMRegSysModelVersion1 = EMRegSysModelSerialWithDuration,
        EMRegSysModelVersion3 = EMRegSysModelFeatureFlagsEx
    }

    public enum HDX4VIDEOSITESVERSION
    {
        HDX4VideoSitesNotUsed = 0,

        HDX4VideoSitesVersion1 = 1,         // LORRONIX video site available

        HDX4VideoSitesVersion3 = 3,         // LORRONIX video site available

    }

    public enum TRANSLATION_PROVIDER
    {
        XML_TRANSLATION_PROVIDER,
        RESX_TRANSLATION_PROVIDER
    }
    
}
