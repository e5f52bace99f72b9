/*
 * Blurs and disables the main window while this progress window is loaded, and restores it when
 * this window closes. Closing is driven by the view model's RequestClose event, and Escape runs
 * the abort command instead of closing directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Timers;
using ViewModels;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaction logic for LoaderProgressWindow.xaml
    /// </summary>
    public partial class LoaderProgressWindow : Window
    {
        public LoaderProgressWindow()
        {
            InitializeComponent();
        }

        private void LoaderProgress_OnClosing(object sender, CancelEventArgs e)
        {
            // Undoes the blur and disable applied on load, whatever caused the close.
            Application.Current.MainWindow.Effect = null;
            Application.Current.MainWindow.IsEnabled = true;
        }

        private void LoaderProgress_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast gives null if DataContext is not a ConversionViewModel, so DataContext must
            // be set before Loaded fires.
            ConversionViewModel viewModel = this.DataContext as ConversionViewModel;
            viewModel.RequestClose += CloseInputDialog;
            Application.Current.MainWindow.Effect = new System.Windows.Media.Effects.BlurEffect();
            Application.Current.MainWindow.IsEnabled = false; //Main Window deaktivieren.
        }

        /// <summary>
        /// The argument is ignored.
        /// </summary>
        void CloseInputDialog(object e)
        {
            this.Close();
        }

        void LoaderProgress_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ConversionViewModel viewModel = this.DataContext as ConversionViewModel;
            if (viewModel != null && e.Key == Key.Escape)
            {
                viewModel.MainVM.AbortCommand.Execute(null);
            }
        }
    }
}
