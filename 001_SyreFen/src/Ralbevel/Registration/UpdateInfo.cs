/*
 * Holds one update offer (version, download URL, change-log URL and upgrade code) next to the
 * version recorded as installed, and decides whether the offer applies. Both constructors read the
 * installed version from AppHelper.Instance.SetupVersion. The parameterless one also reads the
 * upgrade code from there and leaves the offer fields empty, so its IsUpdateAvailable stays false.
 */
using Ralbevel.ApplicationUtils;
using System;
using System.Runtime.CompilerServices;

namespace Ralbevel.Registration
{
    public sealed class UpdateInfo
    {
        private string version;
        private string url;
        private string changeLogUrl;
        private string upgradeCode;
        /// <summary>
        /// Filled from the application's setup version and compared against version in
        /// IsUpdateAvailable.
        /// </summary>
        private string installedVersion;

        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return version; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { version = value; }
        }

        public string Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return url; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { url = value; }
        }

        public string ChangeLogUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return changeLogUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { changeLogUrl = value; }
        }

        public string UpgradeCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return upgradeCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { upgradeCode = value; }
        }

        public string InstalledVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return installedVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { installedVersion = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateInfo()
        {
            Version = string.Empty;
            Url = string.Empty;
            ChangeLogUrl = string.Empty;
            // The upgrade code comes from the running setup, while the offer fields stay empty.
            UpgradeCode = AppHelper.Instance.SetupUpgradeCode;
            InstalledVersion = AppHelper.Instance.SetupVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateInfo(string sVersion, string sUrl, string sChangeLogUrl, string sUpgradeCode)
        {
            Version = sVersion;
            Url = sUrl;
            ChangeLogUrl = sChangeLogUrl;
            UpgradeCode = sUpgradeCode;
            InstalledVersion = AppHelper.Instance.SetupVersion;
        }

        /// <summary>
        /// True only when both version strings are non-empty, the offered version is strictly
        /// greater and Url passes IsValidUrl. For example, installed "1.2.0" against offered
        /// "1.10.0" compares by number, 2 &lt; 10, so a valid Url gives true. Equal versions give
        /// false.
        /// </summary>
        public bool IsUpdateAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(InstalledVersion))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(Version))
                {
                    return false;
                }
                // System.Version throws for text outside the dotted numeric form, such as
                // "1.2-beta", so that input makes this getter throw instead of returning false.
                System.Version installed = new System.Version(InstalledVersion);
                System.Version available = new System.Version(Version);
                // The empty check stops IsValidUrl from being called on an empty Url.
                if (installed < available && !string.IsNullOrEmpty(Url))
                {
                    return Url.IsValidUrl();
                }
                return false;
            }
        }
    }
}
