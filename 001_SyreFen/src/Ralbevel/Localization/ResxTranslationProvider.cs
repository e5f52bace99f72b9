using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Reflection;
using System.ComponentModel;

namespace Ralbevel.Localization
{
    /// <summary>
    /// Defines a translation provider that reads translations from the localized
    /// .resx files stored in the application's Properties.Resources folder.
    /// </summary>
    public class ResxTranslationProvider : ITranslationProvider
    {
        private readonly ResourceManager _resourceManager;
        private static object _syncRoot = new object();
        private readonly List<CultureInfo> _languageCodes;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResxTranslationProvider"/> class.
        /// </summary>
        public ResxTranslationProvider()
        {
            var assemblyEntry = Assembly.GetEntryAssembly();
            var baseName = assemblyEntry.GetName().Name + ".Properties.Resources";
            _resourceManager = new ResXResourceManager(baseName, assemblyEntry, typeof(Resources));
            _languageCodes = new List<CultureInfo>();
            ReadLanguageCodes();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResxTranslationProvider"/> class.
        /// </summary>
        /// <param name="resourceManager">The resource manager.</param>
        public ResxTranslationProvider(ResourceManager resourceManager)
        {
            _languageCodes = new List<CultureInfo>();
            _resourceManager = resourceManager;
            ReadLanguageCodes();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResxTranslationProvider"/> class.
        /// </summary>
        /// <param name="baseName">The base name.</param>
        /// <param name="assembly">The assembly.</param>
        public ResxTranslationProvider(string baseName, Assembly assembly)
        {
            _resourceManager = new ResourceManager(baseName, assembly);
            _languageCodes = new List<CultureInfo>();
            ReadLanguageCodes();
        }

        /// <summary>
        /// Calculate the list of languages by reading the localized resource entries of the entry assembly.
        /// </summary>
        private void ReadLanguageCodes()
        {
            // The lock object is static, so rebuilds from all instances run one at a time.
            lock (_syncRoot)
            {
                // Clearing first lets a repeated call replace the list rather than append to it.
                _languageCodes.Clear();

                // In the designer the resources of the running application are not read, so the
                // list holds only the fixed en-US culture.
                if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                {
                    _languageCodes.Add(new CultureInfo("en-US"));
                    return;
                }

                // Add main neutral language as the first.
                var neutralLanguage = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(NeutralResourcesLanguageAttribute), false);
                // Requires the entry assembly to carry NeutralResourcesLanguageAttribute; a
                // neutral name such as "en" becomes the specific culture "en-US", which is always
                // listed first.
                var lang = CultureInfo.CreateSpecificCulture(((NeutralResourcesLanguageAttribute)neutralLanguage[0]).CultureName);
                _languageCodes.Add(new List<CultureInfo> { lang }.First());

                var resourceStream = Assembly.GetEntryAssembly().GetManifestResourceStream(Assembly.GetEntryAssembly().GetName().Name + ".g.resources");

                IDictionaryEnumerator resourceEnumerator = new System.Resources.ResourceReader(resourceStream).GetEnumerator();
                while (resourceEnumerator.MoveNext())
                {
                    System.Collections.DictionaryEntry entry = resourceEnumerator.Entry;
                    // Matches keys such as "de-de/mainwindow.resources.baml", whose first five
                    // characters name the culture folder the localized XAML was compiled into.
                    var regex = System.Text.RegularExpressions.Regex.Match(entry.Key as string, "(..-..)(/.*?.resources.baml)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (regex.Success)
                    {
                        // Each matching entry adds a culture, so a culture with several such files
                        // appears more than once.
                        _languageCodes.Add(new CultureInfo(regex.Value.Substring(0, 5)));
                    }
                }
            }
        }

        /// <summary>
        /// Translate the specified key to value defined in the resource assembly using the default .NET translation stategy.
        /// </summary>
        /// <param name="key">The key to lookup.</param>
        /// <returns>An string instance if the translation was successful, or null otherwise.</returns>
        public object Translate(string key)
        {
            // Looks up the key in the current UI culture with fallback; a missing key gives null.
            return _resourceManager.GetString(key);
        }

        /// <summary>
        /// Translate the specified key; used during debugging.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>An string instance if the translation was successful, or null otherwise.</returns>
        public object TranslateDebug(string key)
        {
            return _resourceManager.GetString(key);
        }

        /// <inheritdoc />
        public bool HasKey(string key, CultureInfo culture)
        {
            // An empty string counts as missing, the same as null.
            return !string.IsNullOrEmpty(_resourceManager.GetString(key, culture));
        }

        /// <inheritdoc />
        public IList<CultureInfo> Languages => _languageCodes;
    }
}
