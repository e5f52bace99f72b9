/*
 * Keeps one XmlResourceSet per five-character culture name in a Hashtable, creating it on first
 * request and reusing it later. Dispose calls the base ReleaseAllResources.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
namespace Ralbevel.Localization;

public sealed class XmlResourceManager : ResourceManager, IDisposable
{
    private Hashtable ResourceSets = new Hashtable();

    public XmlResourceManager(string baseName, Assembly assembly, string folder) : base(baseName, assembly)
    {
    }

    #region ResourceManager
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
    {
        if (culture == null)
        {
            throw new ArgumentNullException("culture");
        }
        // An empty name is the invariant culture, so the thread's current UI culture is used
        // instead.
        if (string.IsNullOrEmpty(culture.Name))
        {
            culture = Thread.CurrentThread.CurrentUICulture;
        }
        // Only five-character names such as "en-US" get a set; for "fr" (2) or "zh-Hans" (7),
        // nothing is added and the lookup below returns null.
        if (culture.Name.Length == 5 && createIfNotExists && !ResourceSets.Contains(culture.Name))
        {
            ResourceSets.Add(culture.Name, new XmlResourceSet(culture));
        }
        return (XmlResourceSet)ResourceSets[culture.Name];
    }
    #endregion

    #region IDisposable

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Dispose()
    {
        ReleaseAllResources();
        GC.SuppressFinalize(this);
    }
    #endregion
}
