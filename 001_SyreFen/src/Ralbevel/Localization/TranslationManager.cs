/*
 * Keeps one shared translation object that owns an ITranslationProvider loaded from
 * "Translations.xml" for the entry assembly, and turns keys into translated values. Instance
 * builds that object on first use, and again whenever its provider is null. It then picks a
 * starting language from the registry, or failing that the entry assembly's neutral resources
 * language or "en". If the provider lacks it, it tries the current UI culture, then "en", then the
 * provider's first language. Setting CurrentLanguage switches the calling thread's cultures,
 * stores the name in the registry and raises LanguageChanged. GetString, FormatTranslation and the
 * indexer all go through Translate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Diagnostics;
using Ralbevel.ApplicationUtils;

namespace Ralbevel.Localization
{
    public class TranslationManager
    {
        /// <summary>
        /// The shared instance that Instance reads and replaces; volatile so other threads see a
        /// newly assigned reference.
        /// </summary>
        private static volatile TranslationManager _translationManager = null;
        /// <summary>
        /// Lock object used only by the Instance getter while it builds a new shared instance.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Checked by Translate to decide whether to load a provider when none is set.
        /// </summary>
        private bool _isDesignMode = false;
        private EventHandler languageChanged;
        private ITranslationProvider _translationProvider = null;

        public bool IsInDesignMode
        {
            get { return _isDesignMode; }
            set { _isDesignMode = value; }
        }

        public event EventHandler LanguageChanged
        {
            add { languageChanged += value; }
            remove { languageChanged -= value; }
        }

        public CultureInfo CurrentLanguage
        {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                // A null culture is ignored, and so is a culture with the current UI culture's
                // name, so no registry write or event happens for a repeated value.
                if (value == null)
                    return;
                if (value.Name == Thread.CurrentThread.CurrentUICulture.Name)
                    return;
                // The supported list is read through the shared instance, not through this
                // object's own provider.
                IList<CultureInfo> languages = _translationManager.TranslationProvider.Languages;
                if (languages.Contains(value) == false)
                {
                    System.Diagnostics.Trace.TraceWarning(string.Format("Language not available: {0}", value.NativeName));
                    // For an unsupported culture the setter calls itself with "en", then "en-US",
                    // then the first language. For example, "fr" with provider languages [de, en]
                    // logs a warning and sets "en". An empty list gives null from FirstOrDefault,
                    // which the null check ignores.
                    if (languages.Contains(new CultureInfo("en")))
                    {
                        _translationManager.CurrentLanguage = new CultureInfo("en");
                    }
                    else if (languages.Contains(new CultureInfo("en-US")))
                    {
                        _translationManager.CurrentLanguage = new CultureInfo("en-US");
                    }
                    else
                    {
                        _translationManager.CurrentLanguage = _translationManager.Languages.FirstOrDefault();
                    }
                    return;
                }
                // Both cultures are set, so number and date formatting follow the language too,
                // but only on the calling thread.
                System.Threading.Thread.CurrentThread.CurrentUICulture = value;
                System.Threading.Thread.CurrentThread.CurrentCulture = value;
                // Stores the culture name under "CurrentLanguage", which Instance reads back the
                // next time it builds the shared instance.
                AppHelper.Instance.SetRegistryString("", "CurrentLanguage", value.Name);
                OnLanguageChanged();
            }
        }

        public IList<CultureInfo> Languages
        {
            get
            {
                if (TranslationProvider != null)
                    return TranslationProvider.Languages;
                return new List<CultureInfo>();
            }
        }

        public static TranslationManager Instance
        {
            get
            {
                // A rebuild also happens when the existing instance has lost its provider, not
                // only on first use.
                if (_translationManager == null || _translationManager.TranslationProvider == null)
                {
                    lock (lockObj)
                    {
                        _translationManager = new TranslationManager();
                        _translationManager.TranslationProvider = new XMLTranslationProvider(
                            "Translations.xml", Assembly.GetEntryAssembly());
                        if (_translationManager.TranslationProvider == null)
                            throw new Exception("Translation provider is not defined");

                        // Looks up the saved language, passing both the current-user and
                        // local-machine hives, with null as the default.
                        string lang = AppHelper.Instance.GetRegistryString("", "CurrentLanguage", null,
                                                                           Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine);
                        if (string.IsNullOrEmpty(lang))
                        {
                            // With no saved language, the entry assembly's
                            // NeutralResourcesLanguageAttribute names the default; without that
                            // attribute "en" is used.
                            System.Resources.NeutralResourcesLanguageAttribute neutralResourcesLanguage =
                                (System.Resources.NeutralResourcesLanguageAttribute)Attribute.GetCustomAttribute(
                                    Assembly.GetEntryAssembly(),
                                    typeof(System.Resources.NeutralResourcesLanguageAttribute));
                            if (neutralResourcesLanguage != null)
                                lang = neutralResourcesLanguage.CultureName;
                            else
                                lang = "en";
                        }
                        // The throw below is reached only when the attribute names an empty
                        // culture.
                        if (string.IsNullOrEmpty(lang) == false)
                        {
                            IList<CultureInfo> ilang = _translationManager.TranslationProvider.Languages;
                            bool found = false;
                            foreach (CultureInfo ci in ilang)
                            {
                                // Case-insensitive name match, so a stored "DE-de" selects
                                // "de-DE". Assigning through CurrentLanguage also stores the name
                                // and raises LanguageChanged.
                                if (string.Compare(ci.ToString(), lang, true) == 0)
                                {
                                    _translationManager.CurrentLanguage = new CultureInfo(lang);
                                    found = true;
                                    break;
                                }
                            }
                            if (found == false)
                            {
                                // try Thread.CurrentThread.CurrentUICulture
                                if (ilang.Contains(Thread.CurrentThread.CurrentUICulture))
                                {
                                    _translationManager.CurrentLanguage = Thread.CurrentThread.CurrentUICulture;
                                }
                                // try en
                                else if (ilang.Contains(new CultureInfo("en")))
                                {
                                    _translationManager.CurrentLanguage = new CultureInfo("en");
                                }
                                // use first default
                                else
                                {
                                    // Null when the provider has no languages, and the setter then
                                    // leaves the culture unchanged.
                                    _translationManager.CurrentLanguage = ilang.FirstOrDefault<CultureInfo>();
                                }
                            }
                        }
                        else
                            throw new Exception("No language set for the translation manager");
                    }
                }
                return _translationManager;
            }
        }

        public object this[string key]
        {
            get { return Translate(key); }
        }

        public ITranslationProvider TranslationProvider
        {
            get { return _translationProvider; }
            set { _translationProvider = value; }
        }

        private void OnLanguageChanged()
        {
            if (languageChanged != null)
                languageChanged(this, EventArgs.Empty);
        }

        public string GetString(string key)
        {
            string trans = Translate(key) as string;
            if (trans != null && trans.Length > 0)
            {
                // Turns the literal four-character text \r\n stored in a translation into a real
                // line break.
                trans = trans.Replace(@"\r\n", Environment.NewLine);
            }
            return trans;
        }

        public string FormatTranslation(string value, params object[] args)
        {
            // The translated text is the format pattern; a missing key yields "@key" with the
            // arguments unused.
            return string.Format(GetString(value), args);
        }

        public object Translate(string key)
        {
            if (TranslationProvider == null)
            {
                // Only in design mode does a missing provider get loaded here, and it is set on
                // the shared instance.
                if (TranslationManager.Instance.IsInDesignMode)
                {
                    TranslationManager.Instance.TranslationProvider = new XMLTranslationProvider(
                        "Translations.xml", Assembly.GetEntryAssembly());
                }
            }
            // An "@" prefix marks an untranslated key, e.g. "Save" becomes "@Save".
            if (TranslationProvider == null)
                return string.Format("@{0}", key);

            object result = TranslationProvider.Translate(key);
            if (result == null)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Translation key not found: {0}", key));
                return string.Format("@{0}", key);
            }

            return result;
        }

        public bool HasKey(string key, CultureInfo culture)
        {
            // Checks the given culture directly, independent of the current language.
            return TranslationProvider.HasKey(key, culture);
        }
    }
}
