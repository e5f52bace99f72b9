using System;
using Photomizer3.View;
using PhotoMizer3.Properties;
using Xunit;
using MainViewModel = JFNOEAKIIGLOJHBNFEKIIPMMOJJHFEOBBLPO.CMCLPAOIEGBPMGBKEFFOIIJEIMJLECBDPFGI;

namespace PhotoMizer3.Tests
{
    // The settings are read and set in memory only (nothing calls Save(), so no user.config is written).
    public class SettingsTests
    {
        // ModulesViewModel (its read at start and its save on closing) has WPF fields and can't load here: the start reads
        // the stored lists split by the main view model's separator and parses 11 modules (+ the output format when present).
        [Fact]
        public void StoredModuleListsGiveEveryModuleTheStartReads()
        {
            string[] expanded = ((string)Settings.Default.Properties["SettingsModulesExpanded"].DefaultValue)
                .Split(new string[] { MainViewModel.PhotoMizerSettingsSeperator }, StringSplitOptions.RemoveEmptyEntries);
            string[] enabled = ((string)Settings.Default.Properties["SettingsModulesEnabled"].DefaultValue)
                .Split(new string[] { MainViewModel.PhotoMizerSettingsSeperator }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(12, expanded.Length);
            Assert.Equal(11, enabled.Length);
            Assert.All(expanded, value => bool.Parse(value));
            Assert.All(enabled, value => bool.Parse(value));
        }

        // The profile editor's "Use as default" (CommandParameter = SelectedProfile) stores the profile the start applies.
        [Fact]
        public void UseAsDefaultStoresTheSelectedProfile()
        {
            string before = Settings.Default.SettingsDefaultPreset;
            try
            {
                SelectProfileViewModel editor = new SelectProfileViewModel();
                Assert.False(editor.SetDefaultCommand.CanExecute(null));
                editor.SelectedProfile = "Holiday";
                Assert.True(editor.SetDefaultCommand.CanExecute(editor.SelectedProfile));
                editor.SetDefaultCommand.Execute(editor.SelectedProfile);
                Assert.Equal("Holiday", Settings.Default.SettingsDefaultPreset);
            }
            finally
            {
                Settings.Default.SettingsDefaultPreset = before;
            }
        }
    }
}
