/*
 * Translation source: looks up objects by key, reports supported cultures, and checks whether a
 * key exists per culture.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Ralbevel.Localization
{
    public interface ITranslationProvider
    {
        object                     Translate(string key);

        object                     TranslateDebug(string key);

        IList<CultureInfo>         Languages { get; }

        bool                       HasKey(string key, CultureInfo culture);
    }
}
