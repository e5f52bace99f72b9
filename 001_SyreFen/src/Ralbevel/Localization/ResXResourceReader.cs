using System;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Resources;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows;
using System.Xml.Linq;
using System.Linq;
using System.Management;

namespace Ralbevel.Localization
{
    public sealed class ResXResourceReader : IResourceReader
    {
        // Fields
        private CultureInfo _cultureInfo;
        protected Hashtable Table;
        private Hashtable _availableStringResourceSets;
        private static List<String> _processList;

        // Methods
        public ResXResourceReader(CultureInfo cultureInfo)
        {
            this._cultureInfo = cultureInfo;
            this.CreateTable();
            this.LoadResourcesFile(cultureInfo);
        }

        private void CreateTable()
        {
            this.Table = new Hashtable();
        }

        private void LoadResourcesFile(CultureInfo c)
        {
            // In design mode no bundle is read and Table stays empty; the resolve hook below is
            // installed only when the host process is XDesProc.exe.
            if (TranslationManager.Instance.IsInDesignMode
                || (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                if (AppDomain.CurrentDomain.FriendlyName == "XDesProc.exe")
                {
                    // _processList is static and rebuilt on each construction here, so the latest
                    // reader decides where AssemblyResolveHandler searches.
                    ResXResourceReader._processList = new List<string>();

                    string registryKey = @"Software\Ralbevel\Translator\";
                    using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(registryKey, false))
                    {
                        if (subKey != null)
                        {
                            string str = subKey.GetValue("ignore_culture") as string;
                            if (str != null)
                            {
                                // The ignore_culture value is a ';'-separated list of directories,
                                // each trimmed before use.
                                string[] array = str.Split(new char[]
                                {
                                    ';'
                                });
                                for (int i = 0; i < array.Length; i++)
                                {
                                    string item = array[i];
                                    ResXResourceReader._processList.Add(item.Trim());
                                }
                            }
                        }
                    }

                    foreach (Process process in Process.GetProcesses())
                    {
                        // Processes that exit or refuse access during the query are skipped.
                        try
                        {
                            if (process.ProcessName.Contains("Ralbevel"))
                            {
                                string commandLine = ResXResourceReader.GetCommandLine(process.Id);
                                string processDir = Path.GetDirectoryName(commandLine);
                                if (processDir != null)
                                {
                                    ResXResourceReader._processList.Add(processDir);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResXResourceReader.AssemblyResolveHandler);
                }
                return;
            }

            string cultureName = c.Name;
            string resLoc;
            // LCID 1033 (en-US) uses the unsuffixed Bundle.resx; any other culture, e.g. de-DE,
            // uses Bundle_de-DE.resx.
            if (c.LCID != 1033)
            {
                resLoc = String.Format(@"/Resources/Bundle_{0}.resx", cultureName);
            }
            else
            {
                resLoc = String.Format(@"/Resources/Bundle.resx");
            }

            Uri uriLocal = new Uri("pack://siteoforigin:,,," + resLoc);
            Stream streamLocal = Application.GetResourceStream(uriLocal).Stream;
            if (streamLocal == null)
            {
                throw new Exception(String.Format("Could not load resource stream from file {0}", this._cultureInfo.Name));
            }
            // ToDictionary throws if one file repeats a ResourceID.
            Dictionary<string, string> dictionary = XDocument.Load(streamLocal).Root.Elements(XName.Get("Row")).ToDictionary((e) => e.Attribute(XName.Get("ResourceID")).Value,
                (e) => e.Element(XName.Get("Text")).Value);
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                this.Table.Add(pair.Key, pair.Value);
            }

            // The embedded application bundle is read second, so its text replaces site-of-origin
            // entries with the same ResourceID.
            Uri uri = new Uri("pack://application:,,," + resLoc);
            Stream stream = Application.GetResourceStream(uri).Stream;
            if (stream == null)
            {
                throw new Exception(String.Format("Could not load resource stream from file {0}", this._cultureInfo.Name));
            }
            dictionary = XDocument.Load(stream).Root.Elements(XName.Get("Row")).ToDictionary((e) => e.Attribute(XName.Get("ResourceID")).Value,
                (e) => e.Element(XName.Get("Text")).Value);
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                if (this.Table.ContainsKey(pair.Key))
                {
                    this.Table[pair.Key] = pair.Value;
                }
                else
                {
                    this.Table.Add(pair.Key, pair.Value);
                }
            }
        }

        private string GetElementPath(XElement element)
        {
            if (element.Parent != null)
            {
                return this.GetElementPath(element.Parent) + "/" + element.Name.LocalName;
            }
            return "/" + element.Name.LocalName;
        }

        private static Assembly AssemblyResolveHandler(object sender, ResolveEventArgs e)
        {
            Assembly assembly = null;
            string[] array2 = e.Name.Split(new char[]
            {
                ','
            });
            // Fewer than three comma parts means there is no Culture part to read.
            if (array2.Length < 3)
            {
                return null;
            }
            string str = array2[0];
            if (!str.EndsWith(".resources"))
            {
                return null;
            }
            string currentFileName = Assembly.GetExecutingAssembly().GetName().Name;
            // This assembly's own satellite resources are left to the default probing.
            if (str == currentFileName + ".resources")
            {
                return null;
            }
            // An already loaded assembly with the exact full name is returned so the same
            // satellite is not loaded twice.
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            int i = assemblies.Length - 1;
            while (i >= 0)
            {
                Assembly assembly2 = assemblies[i];
                if (assembly2.FullName == e.Name)
                {
                    return assembly2;
                }
                i--;
            }
            string[] array3 = array2[2].Split(new char[]
            {
                '='
            });
            if (array3.Length < 2)
            {
                return null;
            }
            string culture = array3[1];
            string fileName = str + ".dll";
            string newestFileName = null;
            DateTime lastWriteTime = DateTime.MinValue;
            // The most recently written file wins; on equal times the earlier directory in the
            // list is kept.
            foreach (string directory in ResXResourceReader._processList)
            {
                string fileName2 = Path.Combine(Path.Combine(directory, culture), fileName);
                if (File.Exists(fileName2))
                {
                    DateTime lastWriteTime2 = File.GetLastWriteTime(fileName2);
                    if (lastWriteTime2 > lastWriteTime)
                    {
                        newestFileName = fileName2;
                        lastWriteTime = lastWriteTime2;
                    }
                }
            }
            if (newestFileName != null)
            {
                // Loading from bytes means the file on disk is not held open by this process.
                byte[] rawAssembly = File.ReadAllBytes(newestFileName);
                assembly = Assembly.Load(rawAssembly);
            }
            return assembly;
        }

        /// <summary>
        /// Returns null when WMI reports no process with this id.
        /// </summary>
        private static string GetCommandLine(Int32 pid)
        {
            string result;
            ManagementObject singleDataItem;
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE ProcessID = " + pid))
            {
                using (ManagementObjectCollection objs = mos.Get())
                {
                    using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = objs.GetEnumerator())
                    {
                        if (enumerator.MoveNext())
                        {
                            singleDataItem = (ManagementObject)enumerator.Current;
                            result = (string)singleDataItem["CommandLine"];
                        }
                        else
                        {
                            result = null;
                        }
                    }
                }
            }
            return result;
        }

        public void Close()
        {
            this.Dispose();
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            if (this.Table == null)
            {
                // Dispose sets Table to null, so enumerating after Close or Dispose throws here.
                throw new ObjectDisposedException(null, "Reader is closed");
            }
            return this.Table.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Dispose()
        {
            this._cultureInfo = null;
            this._availableStringResourceSets = null;
            this.Table = null;
        }
    }
}
