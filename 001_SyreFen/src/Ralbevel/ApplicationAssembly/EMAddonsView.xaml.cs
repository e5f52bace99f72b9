using System.Windows.Controls;
using SyreFen.ViewModels;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Licence overview of the registration dialog: the modules with their buy and info links
    /// </summary>
    public partial class EMAddonsView : UserControl
    {
        public EMAddonsView()
        {
            InitializeComponent();
            DataContext = new LicenseOverviewViewModel();
        }

        public void SetAddonInfo(string info)
        {
            txtAddonInfo.Text = info;
        }
    }
}
