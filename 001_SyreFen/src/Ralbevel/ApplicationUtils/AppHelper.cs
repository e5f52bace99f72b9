using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.ComponentModel;
using System.Xml;
using Microsoft.Win32;

using Ralbevel.Tools;
using Ralbevel.Exceptions;
using Ralbevel.TraceListener;
using Ralbevel.Commandline;

using System.IO;
using System.Globalization;

namespace Ralbevel.ApplicationUtils
{
    public partial class AppHelper
    {
        #region Product Information
        /////////

        // "Globale" Instanz dieser Klasse
        public static readonly AppHelper Instance = new AppHelper();

        // licence state of the older registration models (RegSys, EMRegSysLib)
        public Ralbevel.Registration.RegSys.RegSys RegisterStatus
        {
            get { return Ralbevel.Registration.RegSys.RegSys.Instance; }
        }

        //--- Properties
        private string sManufacturer, sCompanyFolder, sTitle, sDescription, sCopyright, sTrademark, cVersion, cSetupVersion, cSetupUpgradeCode;

        /// <summary>
        /// Registry path for application registry settings: HKCU\Software\Company\Product
        /// </summary>
        private string sRegistrySubKey;

        /// <summary>
        /// Application Data path for application settings: 
        ///  - XP:   drive:\Documents and Settings\cAPPdATA P.m. USERiCompanyName\ProductName\
        ///  - V6:   drive:\Users\cAPPdATA P.m. USER\CompanyName\ProductName\
        /// </summary>
        private string sAppDataSubFolder;

        /// <summary>
        /// Registry key object which represents the registry path
        /// </summary>
        private RegistryKey appRegistryKey;

        // Product title used for tracing
        private TraceSource traceApplication;

        /// <summary>
        /// Reads the product information from the entry assembly and the product file
        /// </summary>
        private AppHelper()
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            string productName = null;

            //--- Hersteller
            AssemblyCompanyAttribute company = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyCompanyAttribute)) as AssemblyCompanyAttribute;
            if (company != null)
            {
                sManufacturer = company.Company;
                sCompanyFolder = company.Company.Replace(" GmbH", "").Replace(",", "").Trim();
            }

            //--- Titel
            AssemblyTitleAttribute title = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
            if (title != null)
                sTitle = title.Title;

            //--- Beschreibung (Produkt-ID)
            AssemblyDescriptionAttribute description = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyDescriptionAttribute)) as AssemblyDescriptionAttribute;
            if (description != null)
                sDescription = description.Description;

            //--- Copyright
            AssemblyCopyrightAttribute copyright = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyCopyrightAttribute)) as AssemblyCopyrightAttribute;
            if (copyright != null)
                sCopyright = copyright.Copyright;
            else if (!string.IsNullOrWhiteSpace(sCompanyFolder))
                sCopyright = string.Format("Copyright © {0} {1}", DateTime.Now.Year.ToString(), sCompanyFolder);

            //--- Trademark
            AssemblyTrademarkAttribute trademark = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyTrademarkAttribute)) as AssemblyTrademarkAttribute;
            if (trademark != null)
                sTrademark = trademark.Trademark;

            //--- MSI Upgrade code
            AssemblySetupUpgradeCode upgradeCode = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblySetupUpgradeCode)) as AssemblySetupUpgradeCode;
            if (upgradeCode != null)
                cSetupUpgradeCode = upgradeCode.SetupUpgradeCode;

            //--- Produktdatei im Anwendungsverzeichnis
            string productInfoFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Product.xml");
            if (File.Exists(productInfoFile))
            {
                try
                {
                    XmlDocument productInfo = new XmlDocument();
                    productInfo.XmlResolver = null;
                    productInfo.Load(productInfoFile);
                    XmlElement root = productInfo.DocumentElement;
                    if (root != null)
                    {
                        try
                        {
                            cVersion = root.SelectSingleNode("@ProductVersion").Value;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(string.Format("Error reading ProductVersion: {0}", ex.Message), "AppHelper");
                        }
                        try
                        {
                            cSetupVersion = root.SelectSingleNode("@SetupVersion").Value;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(string.Format("Error reading SetupVersion: {0}", ex.Message), "AppHelper");
                        }
                        try
                        {
                            cSetupUpgradeCode = root.SelectSingleNode("@UpgradeCode").Value;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(string.Format("Error reading UpgradeCode: {0}", ex.Message), "AppHelper");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(string.Format("Error reading product file: {0}", ex.Message), "AppHelper");
                }
            }
            else if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                //--- Registrierungssystem Version 4 benötigt die Produktdatei
                AssemblyEMRegSysVersionAttribute regSysVersion = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyEMRegSysVersionAttribute)) as AssemblyEMRegSysVersionAttribute;
                if (regSysVersion != null && regSysVersion.EMRegSysVersion == EMREGSYSMODEL.EMRegSysModelVersion4)
                    throw new MissingComponentException("Product.xml", ActionType.OfferRepairAndOrUpdateFromBugreport);
            }

            //--- Registry- und Profilpfade
            AssemblyUseFeaturesAttribute useFeatures = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyUseFeaturesAttribute)) as AssemblyUseFeaturesAttribute;
            if (useFeatures == null || useFeatures.UseFeatures == null || useFeatures.UseFeatures.Length == 0)
            {
                sRegistrySubKey = string.Format(@"Software\{0}\{1}", sCompanyFolder, sTitle);
                sAppDataSubFolder = Path.Combine(sCompanyFolder, sTitle);
            }
            else
            {
                foreach (USE_FEATURES useFeature in useFeatures.UseFeatures)
                {
                    switch (useFeature)
                    {
                        case USE_FEATURES.USE_PRODUCTID_FOR_SETTINGS:
                            productName = sTitle.Replace(" ", "");
                            sRegistrySubKey = string.Format(@"Software\{0}\{1}_{2}", sCompanyFolder, productName, sDescription);
                            sAppDataSubFolder = Path.Combine(sCompanyFolder, string.Format("{0}_{1}", productName, sDescription));
                            break;
                        case USE_FEATURES.USE_PRODUCTCODE_FOR_SETTINGS:
                            productName = sTitle.Replace(" ", "");
                            if (string.IsNullOrWhiteSpace(cSetupUpgradeCode))
                                throw new MissingComponentException("Product.xml", ActionType.OfferRepairAndOrUpdateFromBugreport);
                            sRegistrySubKey = string.Format(@"Software\{0}\{1}_{2}", sCompanyFolder, productName, cSetupUpgradeCode);
                            sAppDataSubFolder = Path.Combine(sCompanyFolder, string.Format("{0}_{1}", productName, cSetupUpgradeCode));
                            break;
                        default:
                            sRegistrySubKey = string.Format(@"Software\{0}\{1}", sCompanyFolder, sTitle);
                            sAppDataSubFolder = Path.Combine(sCompanyFolder, sTitle);
                            break;
                    }
                }
            }

            appRegistryKey = Registry.CurrentUser.OpenSubKey(sRegistrySubKey, true);
            if (appRegistryKey == null)
                appRegistryKey = Registry.CurrentUser.CreateSubKey(sRegistrySubKey);
        }

        #region Properties
        /// <summary>
        /// Product title (AssemblyTitle)
        /// </summary>
        public string ProductTitle
        {
            get { return sTitle; }
        }

        /// <summary>
        /// Product ID (AssemblyDescription)
        /// </summary>
        public string ProductID
        {
            get { return sDescription; }
        }

        /// <summary>
        /// Product vendor (AssemblyCompany)
        /// </summary>
        public string ProductManufacturer
        {
            get { return sManufacturer; }
        }

        /// <summary>
        /// Product copyright (AssemblyCopyright)
        /// </summary>
        public string ProductCopyright
        {
            get { return sCopyright; }
        }

        /// <summary>
        /// Product trademark (AssemblyTrademark)
        /// </summary>
        public string ProductTrademark
        {
            get { return sTrademark; }
        }

        /// <summary>
        /// Application version
        /// </summary>
        public string ProductVersion
        {
            get { return cVersion; }
        }

        /// <summary>
        /// Setup version
        /// </summary>
        public string SetupVersion
        {
            get { return cSetupVersion; }
        }

        /// <summary>
        /// MSI Upgrade code
        /// </summary>
        public string SetupUpgradeCode
        {
            get { return cSetupUpgradeCode; }
        }

        /// <summary>
        /// Registry path for application registry settings: HKCU\Software\Company\Product[_productCode]
        /// </summary>
        public string RegistryPath
        {
            get { return sRegistrySubKey; }
        }

        /// <summary>
        /// Path to settings files: 
        ///  - XP:   drive:\Documents and Settings\cAPPdATA P.m. USERiCompany\Product\
        ///  - V6:   drive:\Users\cAPPdATA P.m. USER\Company\Product\
        /// </summary>
        public string ApplicationDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), sAppDataSubFolder); }
        }

        public string CommonApplicationDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), sAppDataSubFolder); }
        }

        #endregion

        #endregion

        #region Startup/Login/Registry
        ////////

        #region Startup/Login
        /// <summary>
        /// Run this product at Windows startup (Registry: CURRENTUSER\Software\Microsoft\Windows\CurrentVersion\Run = Application.ExecutablePath)
        /// </summary>
        public bool RunAtWindowsStartup
        {
            get
            {
                RegistryKey rkApp;
                rkApp = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                if (rkApp == null)
                    return false;
                else
                {
                    if (rkApp.GetValue(ProductTitle) != null)
                        return true;
                }
                return false;
            }
            set
            {
                RegistryKey rkApp;
                rkApp = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                if (rkApp == null)
                    return;
                if (value == true)
                {
                    rkApp.SetValue(ProductTitle, Assembly.GetEntryAssembly().Location);
                }
                else
                {
                    rkApp.DeleteValue(ProductTitle, false);
                }

            }
        }
        #endregion

        #region Trace logs

        /// <summary>
        /// Trace management: ohne Logdatei werden Kommandozeile (/LogFile, /LogLevel) und Registry ausgewertet,
        /// die Logdatei wird rotierend mit Begrenzung auf nFileSizeInBytes geschrieben
        /// </summary>
        /// <param name="LogLevel">Trace-Loglevel</param>
        /// <param name="sLogFile">Name der LogDatei</param>
        /// <param name="traceOptions">Trace-Optionen</param>
        /// <param name="nFileSizeInBytes">Begrenzung der Log-Files (0: Wert aus der Registry)</param>
        /// <returns></returns>
        public bool SetTracing(SourceLevels LogLevel, string sLogFile, TraceOptions traceOptions = TraceOptions.None, long nFileSizeInBytes = 0)
        {
            string sLogLevel = "";

            // Loglevel-Schalter erstellen
            try
            {
                traceApplication = new TraceSource(ProductTitle, LogLevel);

                if (StringExtensionsClass.IsNullOrWhiteSpace(sLogFile))
                {
                    //--- Tracing-Prameter über Kommandzeile angegeben
                    ParametersParser kommandozeile = new ParametersParser((string)null, false, '=');
                    if (!kommandozeile.HasKey("/LogFile"))
                    {
                        //--- Tracing-Prameter über Registry angegeben
                        sLogFile = GetRegistryString(@"Software\SOFTWARE_VENDOR\SOFTWARE_NAME", "LogFile", null, new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser });
                    }
                    else if (!kommandozeile.HasKeyAndValue("/LogFile"))
                    {
                        //--- Logdateiname nicht angegeben, benutze gemeinsames Anwendungsdatenverzeichnis
                        sLogFile = Path.Combine(GetCommonProgramDataFolder(@"Logs", true), Path.ChangeExtension(ProductTitle, ".log"));
                    }
                    else
                    {
                        //--- Logdateiname angegeben
                        string logFileParameter = kommandozeile.GetFirstParameterOrDefault("/LogFile").Value;
                        if (StringExtensionsClass.IsValidPath(logFileParameter))
                        {
                            sLogFile = logFileParameter;
                        }
                        else
                        {
                            //--- ungültiger Logdateiname, benutze gemeinsames Anwendungsdatenverzeichnis
                            sLogFile = Path.Combine(GetCommonProgramDataFolder(@"Logs", true), Path.ChangeExtension(ProductTitle, ".log"));
                        }
                    }

                    if (kommandozeile.HasKeyAndValue("/LogLevel"))
                    {
                        //--- Loglevel setzen
                        String _LogLevel = kommandozeile.GetFirstParameterOrDefault("/LogLevel").Value.ToUpper();
                        int nLogLevel;
                        if (int.TryParse(_LogLevel, out nLogLevel))
                        {
                            traceApplication.Switch.Level = (SourceLevels)nLogLevel;
                        }
                        else if ((_LogLevel == "DEBUG"))
                        {
                            traceApplication.Switch.Level = SourceLevels.All;
                        }
                        else if ((_LogLevel == "FATAL"))
                        {
                            traceApplication.Switch.Level = SourceLevels.Critical;
                        }
                        else if ((_LogLevel == "ERROR"))
                        {
                            traceApplication.Switch.Level = SourceLevels.Error;
                        }
                        else if ((_LogLevel == "WARNING"))
                        {
                            traceApplication.Switch.Level = SourceLevels.Warning;
                        }
                        else if ((_LogLevel == "INFO"))
                        {
                            traceApplication.Switch.Level = SourceLevels.Information;
                        }
                        else
                        {
                            traceApplication.Switch.Level = SourceLevels.Verbose;
                        }
                    }
                }

                if (!StringExtensionsClass.IsNullOrWhiteSpace(sLogFile))
                {
                    //--- Environment Variables im Pfad durch ihre Inhalte ersetzen
                    if (sLogFile.Contains("%"))
                    {
                        sLogFile = Environment.ExpandEnvironmentVariables(sLogFile);
                    }

                    //--- Gibt es das Logdateiverzeichnis? Nein, anlegen...
                    if (!Directory.Exists(Path.GetDirectoryName(sLogFile)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(sLogFile));
                    }

                    //--- Maximale Logdateigröße aus der Registry, Default 1MB
                    if (nFileSizeInBytes == 0)
                    {
                        nFileSizeInBytes = GetRegistryInt(@"Software\SOFTWARE_VENDOR\SOFTWARE_NAME", "LogFileSize", 1024 * 1024, new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser });
                    }

                    //--- Logs mit rotierenden Logdateien
                    var fileStreamWithBackup = new FileStreamWithBackup(sLogFile, nFileSizeInBytes, 10, FileMode.Append);
                    fileStreamWithBackup.CanSplitData = false;      // use XmlWriter, no splits please
                    traceApplication.Listeners.Add(new TextWriterTraceListenerWithTime(fileStreamWithBackup));
                }

                Trace.AutoFlush = true;

                // Default loglevel
                switch (traceApplication.Switch.Level)
                {
                    case SourceLevels.All:
                        sLogLevel = "DEBUG";
                        break;
                    case SourceLevels.Verbose:
                        sLogLevel = "VERBOSE";
                        break;
                    case SourceLevels.Information:
                        sLogLevel = "INFO";
                        break;
                    case SourceLevels.Warning:
                        sLogLevel = "WARNING";
                        break;
                    case SourceLevels.Error:
                        sLogLevel = "ERROR";
                        break;
                    case SourceLevels.Critical:
                        sLogLevel = "FATAL";
                        break;
                    case SourceLevels.Off:
                        sLogLevel = "OFF";
                        break;
                    case SourceLevels.ActivityTracing:
                        sLogLevel = "ACTIVITYTRACING";
                        break;
                }

                traceApplication.TraceEvent(TraceEventType.Information, 0,
                    ProductTitle + ": logging started INFO -> " + sLogLevel);
            }
            catch (Exception)
            {
                traceApplication = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Responds with the global TraceSource instance
        /// </summary>
        public TraceSource Tracer
        {
            get
            {
                if (traceApplication == null)
                {
                    // Default trace
                    if (!SetTracing(SourceLevels.Error, Path.Combine(CommonApplicationDataPath, ProductTitle) + ".log"
                        , TraceOptions.DateTime | TraceOptions.Timestamp, 1000000))
                    {
                        SetTracing(SourceLevels.Error, Path.Combine(ApplicationDataPath, ProductTitle) + ".log"
                            , TraceOptions.DateTime | TraceOptions.Timestamp, 1000000);
                    }
                }
                return traceApplication;
            }
        }
        #endregion

        #region Profile

        /// <summary>
        /// Path to a folder in the local users profile (non roaming):
        ///  - XP:   drive:\Documents and Settings\cAPPdATA P.m. USERiCompany\Product\{Subfolder}
        ///  - V6:   drive:\Users\cAPPdATA P.m. USER\Company\Product\{Subfolder}
        ///  - V7:   drive:\Users\cAPPdATA P.m. USER\AppData\Roaming\Company\Product\{Subfolder}
        /// </summary>
        /// <param name="subfolder">Subfolder to be added (or null)</param>
        /// <param name="create">Create Folder (true/false)</param>
        /// <returns>UserProgramData Folder</returns>
        public string GetUserProgramDataFolder(string subfolder = null, bool create = false)
        {
            return GetSpecialDataFolder(System.Environment.SpecialFolder.ApplicationData, subfolder, create);
        }

        /// <summary>
        /// Path to a folder in the global data folder for all users:
        ///  - XP:   drive:\Documents and Settings\cAPPdATA P.m. All Users\Company\Product\{Subfolder}
        ///  - V6:   drive:\ProgramData\Company\Product\{Subfolder}
        /// </summary>
        /// <param name="subfolder">Subfolder to be added (or null)</param>
        /// <param name="create">Create folder (true/false)</param>
        /// <returns>UserProgramData Folder</returns>
        public string GetCommonProgramDataFolder(string subfolder = null, bool create = false)
        {
            return GetSpecialDataFolder(System.Environment.SpecialFolder.CommonApplicationData, subfolder, create);
        }

        /// <summary>
        /// Path to the public video folder (registry value "CommonVideo" of the shell folders, 
        /// default: Videos folder in the current users documents)
        /// </summary>
        /// <param name="subfolder">Subfolder to be added (or null)</param>
        /// <param name="create">Create folder if not exist (true/false)</param>
        /// <returns>UserPublicData Folder</returns>
        public string GetCommonVideoFolder(string subfolder = null, bool create = false)
        {
            string sMyDocuments = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Videos");     // drive:\Users\<current user>\Documents\Videos

            string sFolder = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders")
                .GetValue("CommonVideo", sMyDocuments) as string;

            if (!StringExtensionsClass.IsNullOrWhiteSpace(subfolder))
                sFolder = Path.Combine(sFolder, subfolder);

            if (create && !Directory.Exists(sFolder))
                Directory.CreateDirectory(sFolder);

            return sFolder;
        }

        /// <summary>
        /// Returns product data folder
        /// </summary>
        /// <param name="specialFolder">Is one of the System.Environment.SpecialFolders</param>
        /// <param name="sSubPath">Subfolder (default: null)</param>
        /// <param name="create">True: Folder and subfolder will be created (if not exist)</param>
        /// <returns></returns>
        string GetSpecialDataFolder(System.Environment.SpecialFolder specialFolder, string sSubPath = null, bool create = false)
        {
            string sFolder = Path.Combine(Environment.GetFolderPath(specialFolder), sCompanyFolder);
            string productCode = null;

            //--- Use productCode to create profile folder (e.g. single user editions)
            AssemblyUseFeaturesAttribute asa = Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyUseFeaturesAttribute)) as AssemblyUseFeaturesAttribute;

            if (asa == null || asa.UseFeatures == null || asa.UseFeatures.Length == 0)
            {
                sFolder = Path.Combine(sFolder, ProductTitle);
            }
            else
            {
                foreach (USE_FEATURES uf in asa.UseFeatures)
                {
                    switch (uf)
                    {
                        case USE_FEATURES.USE_PRODUCTID_FOR_SETTINGS:
                            productCode = string.Format("{0}_{1}", sTitle.Replace(" ", ""), ProductID);
                            sFolder = Path.Combine(sFolder, productCode);
                            break;
                        case USE_FEATURES.USE_PRODUCTCODE_FOR_SETTINGS:
                            productCode = string.Format("{0}_{1}", sTitle.Replace(" ", ""), cSetupUpgradeCode);
                            sFolder = Path.Combine(sFolder, productCode);
                            break;
                        default:
                            sFolder = Path.Combine(sFolder, ProductTitle);
                            break;
                    }
                }
            }

            //--- add sub folder path
            if (!StringExtensionsClass.IsNullOrWhiteSpace(sSubPath))
                sFolder = Path.Combine(sFolder, sSubPath);

            if (create)
            {
                //--- Create the target folder and subfolder
                if (!Directory.Exists(sFolder))
                    Directory.CreateDirectory(sFolder);
            }

            return sFolder;
        }
        //--------------------------------------------------------------------
        #endregion

        #region Registry

        /// <summary>
        /// Get registry entry from the first registry root which holds the value with the requested kind
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="regValueKind"></param>
        /// <param name="defaultValue"></param>
        /// <param name="registryRoots">Current user (default) or any other RegistryKeys to be queried</param>
        /// <returns></returns>
        object GetRegistryValue(string section, string key, RegistryValueKind regValueKind, object defaultValue = null
            , RegistryKey[] registryRoots = null)
        {
            object objReturn = null;

            if (registryRoots == null)
                registryRoots = new RegistryKey[] { Registry.CurrentUser };

            string sKey = Path.Combine(sRegistrySubKey, section);

            for (int i = 0; i < registryRoots.Length; i++)
            {
                RegistryKey registryRoot = registryRoots[i];
                try
                {
                    // open sub key
                    using (RegistryKey rk = registryRoot.OpenSubKey(sKey))
                    {
                        // key sub key section exist, key exist
                        if (rk != null && Array.IndexOf<string>(rk.GetValueNames(), key) >= 0)
                        {
                            objReturn = rk.GetValue(key, defaultValue);
                            if (objReturn != null)
                            {
                                if (rk.GetValueKind(key) == regValueKind)
                                {
                                    return objReturn;
                                }
                                Trace.WriteLine("Registry value has an unexpected kind", "Registry: " + Path.Combine(sKey, key));
                                objReturn = null;
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message, "Registry: " + Path.Combine(sKey, key));
                }
            }
            if (objReturn == null)
                objReturn = defaultValue;
            return objReturn;
        }

        /// <summary>
        /// Set registry entry
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="regValueKind"></param>
        /// <param name="value"></param>
        void SetRegistryValue(string section, string key, RegistryValueKind regValueKind, object value)
        {
            try
            {
                //--- Obtain the registry key object
                RegistryKey rk = section == null ? appRegistryKey : appRegistryKey.CreateSubKey(section);
                try
                {
                    rk.SetValue(key, value, regValueKind);
                }
                finally
                {
                    if (rk != null && rk != appRegistryKey)
                        rk.Dispose();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: {1} = '{2}'", ex.Message, key, value), "Registry");
            }
        }

        public string[] GetRegistryMultiString(string section, string key, string defaultValue = null)
        {
            return GetRegistryValue(section, key, RegistryValueKind.MultiString, defaultValue) as string[];
        }

        public bool ExistsInRegistryMultiString(string section, string key, string value)
        {
            string[] existingRegistryValues = GetRegistryMultiString(section, key);
            if (existingRegistryValues == null)
            {
                return false;
            }

            Array.Sort(existingRegistryValues);
            if (Array.BinarySearch<string>(existingRegistryValues, value) >= 0)
            {
                return true;
            }

            return false;
        }

        public void AddRegistryMultiString(string section, string key, string value)
        {
            string[] multiString = null;

            multiString = GetRegistryMultiString(section, key);
            if (multiString == null)
            {
                multiString = new string[1];

                multiString[0] = value;
            }
            else
            {
                Array.Sort(multiString);
                if (Array.BinarySearch<string>(multiString, value) < 0)
                {
                    Array.Resize(ref multiString, multiString.Length + 1);
                    multiString[multiString.Length - 1] = value;
                }
                else
                    return;
            }
            SetRegistryValue(section, key, RegistryValueKind.MultiString, multiString);
        }


        #endregion

        #region User interface

        /// <summary>
        /// Allgemeine Registry-Abfrage in den angegebenen Registry-Wurzeln (Default: Current_User)
        /// mit Pfad HKEY_CURRENT_USER#Software#Company#Product#Section#Value
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <param name="registryRoots"></param>
        /// <returns></returns>
        public string GetRegistryString(string section, string key, string defaultValue = null
            , params RegistryKey[] registryRoots)
        {
            return GetRegistryValue(section, key, RegistryValueKind.String, defaultValue, registryRoots) as string;
        }

        /// <summary>
        /// Allgemeiner Registry-Setzer
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetRegistryString(string section, string key, string value)
        {
            SetRegistryValue(section, key, RegistryValueKind.String, value);
        }

        /// <summary>
        /// Allgemeiner Registry-Getter
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <param name="registryRoots"></param>
        /// <returns></returns>
        public int GetRegistryInt(string section, string key, int defaultValue = 0
                , RegistryKey[] registryRoots = null)
        {
            return (int)GetRegistryValue(section, key, RegistryValueKind.DWord, defaultValue, registryRoots);
        }



        /// <summary>
        /// Allgemeiner Registry-Getter mit Wertebereichsabfrage
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="min">minimum Ergebniswert</param>
        /// <param name="max">maximaler Ergebniswert</param>
        /// <param name="defaultValue"></param>
        /// <returns>integer value</returns>
        public int GetRegistryIntInRange(string section, string key, int min, int max, int defaultValue = 0
            , RegistryKey[] registryRoots = null)
        {
            int valueInRegistry;

            if ((valueInRegistry = (int)GetRegistryValue(section, key, RegistryValueKind.DWord, defaultValue, registryRoots)) >= min)
            {
                if (valueInRegistry <= max)
                {
                    return valueInRegistry;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Allgemeiner Registry-Setzer
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetRegistryInt(string section, string key, int value)
        {
            SetRegistryValue(section, key, RegistryValueKind.DWord, value);
        }
        #endregion

        #region File System

        /// <summary>
        /// Sonstige Funktionen
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string RemoveInvalidFileNameChars(string fileName)
        {
            //--- Entferne ungültige Zeichen
            char[] invalidChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i < invalidChars.Length; i++)
            {
                char invalidCharacter = invalidChars[i];
                fileName = fileName.Replace(invalidCharacter.ToString(), "");
            }
            return fileName;
        }
        #endregion

        #region Help

        /// <summary>
        /// Searches the help file in the help directory (or the application directory)
        /// </summary>
        /// <param name="cultureinfo">locale culture (null: current UI culture)</param>
        /// <param name="directory">help directory below the application directory</param>
        /// <param name="defaultFilename">help file name</param>
        /// <param name="bReturnBestMatch">false: the help file must match the culture</param>
        /// <returns>Path to the help file or empty string</returns>
        string GetHelpFilePath(CultureInfo cultureinfo, string directory, string defaultFilename, bool bReturnBestMatch = false)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directory);
            System.IO.DirectoryInfo helpDirectory = new DirectoryInfo(path);
            bool isExactMatchRequired = false;
            FileInfo[] helpFiles;
            String pattern;
            String helpFile;
            int i;

            if (!helpDirectory.Exists)
            {
                // try from base path:
                path = AppDomain.CurrentDomain.BaseDirectory;
                helpDirectory = new DirectoryInfo(path);
            }

            if (cultureinfo == null)
            {
                pattern = CultureInfo.CurrentUICulture.Name;
            }
            else
            {
                if (bReturnBestMatch == false)
                {
                    isExactMatchRequired = true;
                }
                pattern = cultureinfo.Name;
            }

            // Exact match?
            helpFile = Path.Combine(path, Assembly.GetEntryAssembly().GetName().Name + "." + pattern + "." + defaultFilename);
            if (!File.Exists(helpFile))
            {
                helpFile = null;

                helpFiles = helpDirectory.GetFiles("*" + defaultFilename);
                if (helpFiles.Length == 0)      // no help file at all
                {
                    return string.Empty;
                }

                helpFile = helpFiles[0].FullName;
                if (helpFiles.Length == 1)      // only a general one, no language file
                {
                    return helpFile;
                }

                for (i = 0; i < helpFiles.Length; i++)
                {
                    if (helpFiles[i].Name.Contains("en"))
                    {
                        helpFile = helpFiles[i].FullName;
                    }
                    if (helpFiles[i].Name.Contains(pattern))
                    {
                        helpFile = helpFiles[i].FullName;
                        break;
                    }
                }
            }

            if (isExactMatchRequired && !helpFile.Contains(cultureinfo.Name))
            {
                return string.Empty;
            }

            return helpFile;
        }


        /// <summary>
        /// Opens the help file: without culture the help path from the registry is used first,
        /// otherwise the help file is searched in the help directory
        /// </summary>
        /// <param name="cultureinfo">Culture of the help file (or null)</param>
        /// <param name="helpDirectory">Help directory below the application directory</param>
        /// <param name="bReturnBestMatch">true: use the best matching help file</param>
        public void CallHelp(CultureInfo cultureinfo, string helpDirectory = "Help", bool bReturnBestMatch = false)
        {
            string path = null, helpFile = null;
            Process helpProcess = null;

            if (cultureinfo == null)
            {
                // Determine if a help path has been added to the registry
                helpFile = Instance.GetRegistryString("", "Help", null, new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine });

                if (!string.IsNullOrWhiteSpace(helpFile))
                {
                    helpProcess = new System.Diagnostics.Process();
                    helpProcess.StartInfo.FileName = helpFile;
                    helpProcess.StartInfo.UseShellExecute = true;
                    try
                    {
                        helpProcess.Start();
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
            }

            // CultureInfo Provider, predict file OR find first or best match
            path = GetHelpFilePath(cultureinfo, helpDirectory, @"Help.chm", bReturnBestMatch);
            if (StringExtensionsClass.IsNullOrWhiteSpace(path))
            {
                path = GetHelpFilePath(cultureinfo, helpDirectory, @"Help_en.chm", bReturnBestMatch);
            }

            try
            {
                if (File.Exists(path))
                {
                    //To display it in its entirety and in the standard window, use:
                    helpProcess = new System.Diagnostics.Process();
                    helpProcess.StartInfo.FileName = path;
                    helpProcess.StartInfo.UseShellExecute = true;
                    helpProcess.Start();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Application.Current.MainWindow, ex.Message, Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region Update Product Registration

        /// <summary>
        /// Copies newer files and all sub folders from the source to the destination folder
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destPath"></param>
        static void UpdateDirectory(DirectoryInfo sourcePath, DirectoryInfo destPath)
        {
            try
            {
                if (!Directory.Exists(destPath.FullName))
                    Directory.CreateDirectory(destPath.FullName);

                //--- copy newer files
                foreach (FileInfo sourceFile in sourcePath.GetFiles())
                {
                    FileInfo destFile = new FileInfo(Path.Combine(destPath.ToString(), sourceFile.Name));
                    if (sourceFile.LastWriteTimeUtc > destFile.LastWriteTimeUtc)
                        sourceFile.CopyTo(destFile.FullName, true);
                }

                //--- update sub folders
                foreach (DirectoryInfo sourceSubDirectory in sourcePath.GetDirectories())
                {
                    UpdateDirectory(sourceSubDirectory, destPath.CreateSubdirectory(sourceSubDirectory.Name));
                }
            }
            catch (IOException ex)
            {
                System.Diagnostics.Trace.WriteLine(@"File error: " + ex.Message, "Ralbevel.ApplicationUtils.AppHelper");
                throw;
            }
        }

        /// <summary>
        /// Update the profile folder of the current user with the newer files of the common application data folder
        /// </summary>
        /// <param name="sProfileDir"></param>
        /// <returns>0: success, -1: file error, -2: other error</returns>
        static public int UpdateUserProfilesFolder(string sProfileDir)
        {
            DirectoryInfo sourcePath;
            DirectoryInfo destPath;

            sourcePath = new DirectoryInfo(Path.Combine(Instance.CommonApplicationDataPath, sProfileDir));
            destPath = new DirectoryInfo(Path.Combine(Instance.ApplicationDataPath, sProfileDir));

            try
            {
                UpdateDirectory(sourcePath, destPath);      // user update
                return 0;
            }
            catch (IOException ex)
            {
                System.Diagnostics.Trace.WriteLine(@"File error: " + ex.Message, "Ralbevel.ApplicationUtils.AppHelper");
                return -1;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(@"File error: " + ex.Message, "Ralbevel.ApplicationUtils.AppHelper");
                return -2;
            }
        }

        /// <summary>
        /// Nützliche Hilfsfunktion: Ermittelt die Version der assemblyname.dll, die im GAC installiert ist.
        /// The Version class holds a version number that consists of four parts:
        /// -Major Number   ! An integer that represents the major version of the assembly
        /// -Minor Number   ! An integer that represents the minor version of the assembly
        /// -Build Number   ! An integer that represents the build number of the assembly
        /// -Revision Number! An integer that represents the revision number of the assembly
        /// </summary>
        /// <param name="assemblyname">String name of the assembly</param>
        /// <returns>Version of the assembly (0.0.0.0 if not found)</returns>
        public static Version GetGACVersion(string assemblyname)
        {
            Version oGACVersion;
            oGACVersion = new Version(0, 0, 0, 0);

            try
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.Load(assemblyname).Location);

                // Out:
                System.Diagnostics.Trace.WriteLine(fvi.FileVersion + " (" + fvi.FileDescription + ")");
                oGACVersion = new Version(fvi.FileVersion);
            }
            catch(Exception ex)
            {
                Instance.Tracer.TraceEvent(TraceEventType.Error, 8884, ex.Message);
            }
            return oGACVersion;
        }

        #endregion

        #endregion
    }
}
