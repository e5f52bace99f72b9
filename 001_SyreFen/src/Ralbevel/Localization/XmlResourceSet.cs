/*
 * Builds a ResourceSet whose entries are read by an XmlResourceReader for the given culture, and
 * reports that reader type as its default.
 */
using System;
using System.Resources;
namespace Ralbevel.Localization;

public partial class XmlResourceSet : ResourceSet
{
    public XmlResourceSet(System.Globalization.CultureInfo cultureInfo) : base(new XmlResourceReader(cultureInfo))
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override Type GetDefaultReader()
    {
        return typeof(XmlResourceReader);
    }
}
