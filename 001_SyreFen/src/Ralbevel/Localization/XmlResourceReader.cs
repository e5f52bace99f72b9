/*
 * Builds a table of localized strings for one culture and exposes it through the IResourceReader
 * contract. The constructor calls Init. Init first reads an embedded .resx from this class's own
 * assembly, then reads a second XML file for the entry assembly, taken from disk or otherwise from
 * an embedded resource. Entries from the second source overwrite those from the first. Enumeration
 * hands out the table's own enumerator, and Close and Dispose only drop references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Windows;
using System.Windows.Resources;
using System.Xml;
using System.Xml.Linq;

using Ralbevel.Exceptions;

namespace Ralbevel.Localization
{
    /// <summary>
    /// Reads a xml-based resource whose values are strings.
    /// </summary>
    public sealed class XmlResourceReader : System.Resources.IResourceReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlResourceReader"/> class, specifying the resources which contains the locale-specific resources.
        /// </summary>
        /// <param name="cultureInfo">The specified culture info.</param>
        public XmlResourceReader(CultureInfo cultureInfo)
        {
            m_CultureInfo = cultureInfo;
        	Init(cultureInfo);
        }

        /// <summary>
        /// Returns an enumerator for this instance.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IDictionaryEnumerator"/> for this instance.</returns>
        public IDictionaryEnumerator GetEnumerator()
        {
            // Hashtable enumeration has no defined order; each entry pairs a decoded element name
            // with a string value.
            return m_Resources.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator for this instance.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"/> for this instance.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            // Close and Dispose are the same operation.
            this.Dispose();
        }

        /// <summary>
        /// Closes instance.
        /// </summary>
        public void Dispose()
        {
            // After Close or Dispose, m_Resources is null, so GetEnumerator must not be called
            // afterwards.
            if (m_Resources != null)
            {
                m_Resources = null;
            }
            if (m_CultureInfo != null)
            {
                m_CultureInfo = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds a dotted path from the root down to the element; an element b under a under root
        /// r yields ".r.a.b".
        /// </summary>
        private string GetElementContext(XElement element)
        {
            if (element.Parent != null)
            { return GetElementContext(element.Parent) + "." + element.Name.LocalName; }
            return "." + element.Name.LocalName;
        }

        /// <summary>
        /// Initialize the resource reader.
        /// </summary>
        /// <param name="cultureInfo">Current culture info</param>
        private void Init(CultureInfo cultureInfo)
        {
            string cultureInfoName = cultureInfo.Name;
            
            // For an entry assembly named App and culture de-DE, fileName becomes
            // "App.de-DE.resx".
            string currentExecutingAssemblyName = Assembly.GetEntryAssembly().GetName().Name;
            string fileName = currentExecutingAssemblyName + "." + cultureInfoName + ".resx";
            
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string path = Path.Combine(Path.Combine(baseDirectory, "LANGUAGE_FOLDER"), fileName);

            //check it when the designer tries to open this form.
            if (TranslationManager.Instance.IsInDesignMode)
            {
                // In design mode the path comes from an environment variable, then the directory
                // variable (or a fixed default) plus fileName, then a fixed file in that
                // directory. If none of these exists, Init returns with the table empty, and not
                // even the embedded resource is read.
                path = Environment.GetEnvironmentVariable("LANGUAGE_FILE_VARIABLE");
                if (!File.Exists(path))
                {
                    string directory = Environment.GetEnvironmentVariable("LANGUAGE_DIR_VARIABLE");
                    if (string.IsNullOrEmpty(directory))
                    {
                        directory = "LANGUAGE_DIR";
                    }
                    path = Path.Combine(directory, fileName);
                    if (!File.Exists(path))
                    {
                        path = Path.Combine(directory, "LANGUAGE_FILE");
                        if (!File.Exists(path))
                        {
                            return;
                        }
                    }
                }
            }

            if (!UriParser.IsKnownScheme("pack"))
            {
                // makes sure the pack scheme is registered
                string packScheme = PackUriHelper.UriSchemePack;
            }
            
            Uri resourceUri = new Uri("pack://application:,,,/" + this.GetType().Assembly.GetName().Name + ";component/" + this.GetType().Assembly.GetName().Name + "." + cultureInfoName + ".resx", UriKind.Absolute);
            StreamResourceInfo resourceInfo = System.Windows.Application.GetResourceStream(resourceUri);
            if (resourceInfo != null)
            {
                if (resourceInfo.Stream != null)
                {
                    StreamReader sr = new StreamReader(resourceInfo.Stream);
                    XDocument xmlFile = XDocument.Parse(sr.ReadToEnd());

                    // Descendants covers elements at every depth, and Value concatenates all
                    // nested text.
                    foreach (XElement element in xmlFile.Root.Descendants())
                    {
                        string key = XmlConvert.DecodeName(element.Name.LocalName);
                        // Within this first pass the first occurrence of a key wins and later
                        // duplicates are ignored.
                        if (!m_Resources.ContainsKey(key))
                        {
                            // Values starting with the fixed prefix are skipped, which leaves the
                            // key to be filled by the second pass.
                            if (!element.Value.StartsWith("DEFERRED_PREFIX"))
                            {
                                m_Resources.Add(key, element.Value);
                            }
                        }
                    }
                }
            }
            else
            {
                Trace.WriteLine(string.Format("Resource '{0}' not found.", resourceUri.AbsolutePath));
            }

            XDocument document;
            // The disk file is preferred. The fallback is an embedded resource of the entry
            // assembly with a lowercased name, such as "app.de-de.resx". A missing resource raises
            // MissingComponentException carrying the disk path. A resource with no stream returns
            // early, keeping the first-pass entries.
            if (File.Exists(path))
            {
                document = XDocument.Load(path);
            }
            else
            {
                StreamResourceInfo fallbackInfo = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/" + currentExecutingAssemblyName + ";component/" + fileName.ToLower()));
                if (fallbackInfo == null)
                    throw new MissingComponentException(path);
                if (fallbackInfo.Stream == null)
                    return;

                StreamReader txtReader = new StreamReader(fallbackInfo.Stream);
                document = XDocument.Parse(txtReader.ReadToEnd());
            }

            if (document == null)
                return;

            foreach (XElement element in document.Root.Descendants())
            {
                // DecodeName turns _xHHHH_ escapes back into characters, so "Save_x0020_As"
                // becomes the key "Save As".
                string key = XmlConvert.DecodeName(element.Name.LocalName);
                if (element.HasAttributes)
                {
                    // Each attribute overwrites the previous one, so the last attribute wins and
                    // the element text is ignored; <Ok a="x" b="y"/> stores "y".
                    foreach (XAttribute attribute in element.Attributes())
                    {
                        m_Resources[key] = attribute.Value;
                    }
                }
                else
                {
                    // The indexer replaces any value from the first pass, so this source takes
                    // precedence.
                    m_Resources[key] = element.Value;
                }
            }
        }

        /// <summary>
        /// Keys and values are both strings, filled only by Init.
        /// </summary>
        private Hashtable m_Resources = new Hashtable();
        private CultureInfo m_CultureInfo = null;
    }
}
