/*
 * Asks the user for a profile name in a modal window and returns the outcome through DialogResult.
 * While open, it blurs and disables the application's main window, and it restores both on close.
 * Apply accepts a new name at once. For a name that already exists, it asks for confirmation
 * first.
 */
using PhotoMizer3.ViewModel;
using PhotoMizer3.Utils;
using Ralbevel.Localization;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;


namespace PhotoMizer3.View {
    /// <summary>
    /// InputStringView
    /// </summary>
    public partial class InputStringView : System.Windows.Window {

        public InputStringView() {
            InitializeComponent();
            // Hooked here rather than through Window_Loaded so that focus moves into the window's
            // controls once it has loaded.
            this.Loaded += new System.Windows.RoutedEventHandler(this.InputStringView_Loaded);
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.Effect = new BlurEffect();
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.IsEnabled = false;
        }
        
        private void Window_Closed(object sender, EventArgs e) {
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.Effect = null;
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.IsEnabled = true;
        }
        
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                // Setting DialogResult closes the dialog, so Escape acts like Cancel.
                this.DialogResult = false;
            }
        }
        
        private void btnApply_Click(object sender, RoutedEventArgs e) {
            Photomizer3.View.SelectProfileViewModel vm = ((Photomizer3.View.SelectProfileViewModel)(this.DataContext));
            // A null or empty name leaves the dialog open with no result set.
            if (vm.InputStringName == null || vm.InputStringName.Length == 0) {
                e.Handled = true;
                return;
            }
            // A name with no existing profile closes the dialog with true and no prompt.
            if (!PhotoMizer3.Utils.ProfileLoader.Instance.ProfileExists(vm.InputStringName)) {
                this.DialogResult = true;
                return;
            }
            // The OK/Cancel warning is owned by this dialog, so it stays on top.
            MessageWindow messageWindow = new MessageWindow(TranslationManager.Instance.Translate("AlreadyExistMessage").ToString(), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.None);
            messageWindow.Owner = this;
            bool? result = messageWindow.ShowDialog();
            bool confirmed;
            // Only OK (true) counts as confirmation. Cancel or closing the warning (false or null)
            // returns false.
            if ((result == true)) {
                confirmed = true;
            }
            else {
                confirmed = false;
            }
            if (confirmed) {
                this.DialogResult = true;
                return;
            }
            this.DialogResult = false;
            return;
        }
        
        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            return;
        }
        
        private void InputStringView_Loaded(object sender, RoutedEventArgs e) {
            // Next from the window itself lands on its first focusable control.
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)
            );
        }
    }
}
