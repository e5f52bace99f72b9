using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ralbevel.Localization;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class LocalizationTests
    {
        private class KnowsOneKey : ITranslationProvider
        {
            public object Translate(string key) { return key == "Lines" ? @"first\r\nsecond" : null; }
            public object TranslateDebug(string key) { return Translate(key); }
            public IList<CultureInfo> Languages { get { return new List<CultureInfo>(); } }
            public bool HasKey(string key, CultureInfo culture) { return Translate(key) != null; }
        }

        [Fact]
        public void MissingKeyFallsBackToMarkedKeyAndTextsGetRealLineBreaks()
        {
            TranslationManager manager = new TranslationManager { TranslationProvider = new KnowsOneKey() };
            Assert.Equal("@No such key", manager.GetString("No such key"));
            Assert.Equal("first" + Environment.NewLine + "second", manager.GetString("Lines"));
        }

        // EffectViewModel.EffectName looks up STR 20402 + the effect's name; the registration dialog looks up its texts by key.
        [Fact]
        public void EffectNamesAndRegistrationTextsAreInBothLanguages()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Translations"), "PhotoMizer3*.resources"))
            {
                HashSet<string> keys = new HashSet<string>(XDocument.Load(file).Root.Descendants().Select(e => XmlConvert.DecodeName(e.Name.LocalName)));
                foreach (string effect in Enum.GetNames(typeof(IP2ViewModel.IP2EFFECTS)))
                    Assert.Contains(Photomizer3.Resources.StringTable.Get(20402) + effect, keys);
                Assert.Superset(new HashSet<string> { "InvalidKeyText", "FullKeyStoredSuccessful", "CloseRegister", "285", "286" }, keys);
            }
        }
    }
}
