/*
 * Supplies translated strings and the list of available languages from XML translation files. The
 * constructor creates an XmlResourceManager over "/Translations" only outside design mode, then
 * calls ReadLanguages to fill the language list. Languages come from a Translations folder beside
 * the application when it exists, otherwise from the entry assembly's embedded resources. A file
 * counts only if its xml:lang names a known culture and matches the five characters after the last
 * underscore in its name. Translate, TranslateDebug and HasKey pass their lookups to the resource
 * manager.
 */
#region Using directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Linq;
using System.Xml;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Ralbevel.Exceptions;
#endregion

namespace Ralbevel.Localization {

// ******************************************************************

public class XMLTranslationProvider : ITranslationProvider
{
    #region Member Variables

	private readonly XmlResourceManager m_resourceManager;
	/// <summary>
	/// Static, so list rebuilds in every instance run one at a time, even though each instance owns
	/// its own list.
	/// </summary>
	private static readonly object s_languagesLock = new object();
	private List<CultureInfo> m_languages;

    #endregion

    #region Constructors

[MethodImpl(MethodImplOptions.NoInlining)]
    public XMLTranslationProvider( String baseName, Assembly assembly )
    {
        this.m_languages = new List<CultureInfo>();

        // In design mode m_resourceManager stays null and only the language list is filled.
        if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue) {
            m_resourceManager = new XmlResourceManager( baseName, assembly, "/Translations" );
        }

        ReadLanguages();
    }

    #endregion

    #region Private Methods

[MethodImpl(MethodImplOptions.NoInlining)]
    private void ReadLanguages()
    {
        lock (s_languagesLock) {
            // Clearing first makes each call rebuild the list from scratch instead of appending
            // duplicates.
            m_languages.Clear();

            // At design time the designer gets a single German culture without touching disk or
            // resources.
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue) {
				m_languages.Add(new CultureInfo("de-DE"));
                return;
            }

			DirectoryInfo dI = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations"));

            if (!dI.Exists)
            {
                // Read embedded resources (the 'old' way, too!
                //
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                string resourceName = entryAssembly.GetName().Name + ".g.resources";

                // Embedded path: walks every entry of the entry assembly's compiled
                // "<AssemblyName>.g.resources" table.
                foreach (DictionaryEntry de in new ResourceReader(entryAssembly.GetManifestResourceStream(resourceName))) {
					string resourceKey = (string)de.Key;

					// Keeps only keys with "Translations/" followed later by "resources", ignoring
					// case, e.g. "translations/app_de-de.resources".
					if (!System.Text.RegularExpressions.Regex.IsMatch(resourceKey, "Translations/.*resources", RegexOptions.IgnoreCase)) {
						continue;
					}

					XmlDocument xmlTranslation = new XmlDocument();
					xmlTranslation.XmlResolver = null;
					// The pack URI lets WPF open the embedded resource as a stream; a null
					// XmlResolver keeps external references from being fetched while parsing.
					xmlTranslation.Load(Application.GetResourceStream(new Uri("pack://application:,,,/" + resourceKey)).Stream);

					if (!xmlTranslation.DocumentElement.HasAttribute("xml:lang")) {
						continue;
					}

					string sXMLLanguage = xmlTranslation.DocumentElement.Attributes["xml:lang"].Value;

					// For "translations/app_de-de.resources" this takes the five characters after
					// the last underscore, giving "de-de".
					string sFilenameLanguage = resourceKey.Substring(resourceKey.LastIndexOf("_") + 1, 5);

					// This name match is case-sensitive, unlike the filename comparison below.
					if (!System.Globalization.CultureInfo.GetCultures(CultureTypes.AllCultures).Any(c => c.Name.Equals(sXMLLanguage)))
					{
						Trace.WriteLine("Ralbevel.Localization : Read language [" + sXMLLanguage + "] which is illegal, from resources in file " + resourceKey);
						continue;
					}

					// Case-insensitive, so the lowercased "de-de" from a resource key still
					// matches xml:lang "de-DE".
					if (String.Compare(sFilenameLanguage, sXMLLanguage, true) != 0)
					{
						Trace.WriteLine("Ralbevel.Localization : Read language [" + sXMLLanguage + "] which mismatches the filename, from resources in file " + resourceKey);
						continue;
					}

					m_languages.Add(new CultureInfo(sXMLLanguage));
				}

                return;
            }

            // Read 'local' resources
            //
            FileInfo[] afi = dI.GetFiles( Assembly.GetEntryAssembly( ).GetName( ).Name + "*.resources" );

            // A Translations folder that exists but holds no matching "<AssemblyName>*.resources"
            // file ends in MissingComponentException; embedded resources are not used as a
            // fallback here.
            if (afi.Length == 0)
            {
				Trace.WriteLine("The translation directory doesn't contain any valid translation file.", AppDomain.CurrentDomain.BaseDirectory);
				throw new MissingComponentException("business", ActionType.OfferRepairAndOrUpdateFromBugreport);
            }

            foreach (FileInfo fi in afi)
            {
                XmlDocument xmlTranslation = new XmlDocument();
                xmlTranslation.XmlResolver = null;
                xmlTranslation.Load(fi.FullName);

                string sXMLLanguage = xmlTranslation.DocumentElement.Attributes["xml:lang"].Value;

                // Same rule as the embedded path: "App_fr-FR.resources" yields "fr-FR".
                String sFilenameLanguage = fi.Name.Substring(fi.Name.LastIndexOf("_") + 1, 5);

                if (!System.Globalization.CultureInfo.GetCultures( CultureTypes.AllCultures).Any(c => c.Name.Equals(sXMLLanguage)))
                {
                    Trace.WriteLine("Ralbevel.Localization : Read language [" + sXMLLanguage + "] which is illegal, from resources in file " + fi.FullName);
                    continue;
                }
                else if (String.Compare(sFilenameLanguage, sXMLLanguage, true) != 0)
                {
                    Trace.WriteLine("Ralbevel.Localization : Read language [" + sXMLLanguage + "] which mismatches the filename, from resources in file " + fi.FullName);
                    continue;
                }

                m_languages.Add(new CultureInfo(sXMLLanguage));
            }
        }

       return;
    }

    #endregion

    #region ITranslationProvider Membership

    // the Standard ResourceManager
    //
[MethodImpl(MethodImplOptions.NoInlining)]
    public object Translate(String key)
    {
        return m_resourceManager.GetString(key);
    }

    // the Standard ResourceManager
    //
[MethodImpl(MethodImplOptions.NoInlining)]
    public object TranslateDebug(String key)
    {
        // Performs the same lookup as Translate.
        return m_resourceManager.GetString(key);
    }

    public IList<CultureInfo> Languages
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
        get {
            // Returns the internal list itself, so callers see later rebuilds and any change they
            // make alters the provider's list.
            return m_languages;
        }
	}

    // checks if the specified key exists within the resource files
    //
[MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasKey(string key, CultureInfo culture)
    {
        // An empty translation counts the same as a missing key.
        return (!String.IsNullOrEmpty(m_resourceManager.GetString(key, culture)));
    }

    #endregion

    // *********************************

    // end of class XMLTranslationProvider
}

// ******************************************************************

} // end of namespace Localization
