/*
 * Shows a modal update notice over an owner window: the constructor fills the header and body from
 * localized strings, and the buttons close the dialog through DialogResult. Apply reads a
 * registry-stored address, resolves it, opens it with the shell and returns true. Cancel and Close
 * return false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Windows.Interop;
using System.Runtime.CompilerServices;
namespace Ralbevel.ApplicationAssembly
{
    public partial class EMUpgradeDialog : Window
    {
        
        WindowInteropHelper interopHelper;
        public EMUpgradeDialog(Window owner)
        {
            InitializeComponent();
            Owner = owner;
            txtHeaderProduct.Text = AppHelper.Instance.ProductTitle;
            MessageBoxImage.Visibility = Visibility.Visible;
            MessageBoxImage.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/images/ProgramUpdate_Big.png"));
            txtHeaderInformation.Text = TranslationManager.Instance.GetString("$Core_TUG_AvailableUpdatesOf($Core_CaptionUpgradeService)");
            string message = TranslationManager.Instance.GetString("$Core_TUG_RevitRunning");
            txtContent.Text = txtContent.Text + message;
            // Translations may hold a literal backslash followed by n, so "A\nB" from the resource
            // becomes two lines here.
            txtContent.Text = txtContent.Text.Replace("\\n", Environment.NewLine);
            txtContent.Visibility = Visibility.Visible;
        }
        
        void gridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user drag the window by its header strip.
            this.DragMove();
        }
        
        void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
            if (Owner != null)
            {
                // Minimizing the owner as well keeps the modal dialog and its parent from being
                // split on screen.
                Owner.WindowState = WindowState.Minimized;
            }
        }
        
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return false.
            this.DialogResult = false;
        }
        
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        
        void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // Both the local-machine and current-user registry hives are passed to AppHelper's
            // lookup of the RegulationUpdates value.
            string updatesAddress = AppHelper.Instance.GetRegistryString("", "RegulationUpdates", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            string resolvedAddress = updatesAddress.ResolveParameter();
            // An empty or null result skips the launch, but the dialog still returns true.
            if (!string.IsNullOrEmpty(resolvedAddress))
            {
                // Shell execution hands the address to the system's default handler, so a web
                // address opens in the browser.
                Process.Start(new ProcessStartInfo(resolvedAddress) { UseShellExecute = true });
            }
            this.DialogResult = true;
        }
    }
}
