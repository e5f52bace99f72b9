/*
 * Code-behind for a profile editor dialog that blurs and disables the application's main window
 * while it is open. Apply copies the view model's selected profile to the main view model and
 * closes; Cancel and Escape only close. Because Window_Closed undoes the blur and re-enables the
 * main window, every way of closing restores it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaction logic for ProfileEditorWindow.xaml
    /// </summary>
    public partial class ProfileEditorWindow : Window
    {
        public ProfileEditorWindow()
        {
            this.InitializeComponent();
        }

        private void Cancel_Press(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Window_Closed clears this effect and the disabled state.
            Application.Current.MainWindow.Effect = new BlurEffect();
            Application.Current.MainWindow.IsEnabled = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Application.Current.MainWindow.Effect = null;
            Application.Current.MainWindow.IsEnabled = true;
        }

        private void Apply_Press(object sender, RoutedEventArgs e)
        {
            // If DataContext is not this view model type, the window closes without changing the
            // selection.
            var vm = DataContext as Photomizer3.View.SelectProfileViewModel;
            if (vm != null)
                vm.MainVM.SelectedProfile = vm.SelectedProfile;
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape works like Cancel and applies nothing.
            if (e.Key == Key.Escape)
                Close();
        }
    }
}
