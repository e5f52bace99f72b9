using System;
using System.Collections.Generic;
using System.Globalization;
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
    }
}
