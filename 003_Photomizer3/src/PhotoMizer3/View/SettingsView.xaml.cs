using System.Windows.Controls;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml (the settings page on SettingsViewModel).
    /// </summary>
    public partial class SettingsView : UserControl
    {
        public SettingsView()
        {
            this.InitializeComponent();
        }
    }
}
