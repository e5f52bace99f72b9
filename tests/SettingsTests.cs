using Photomizer3.View;
using PhotoMizer3.Properties;
using Xunit;

namespace PhotoMizer3.Tests
{
    // The settings are read and set in memory only (nothing calls Save(), so no user.config is written).
    public class SettingsTests
    {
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
