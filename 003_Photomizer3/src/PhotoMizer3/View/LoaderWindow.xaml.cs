/*
 * Shows a loading window over the main window: on load it hands the image-loading view model its
 * close method, then blurs and disables the main window. The cancel button and the view model's
 * close request both call Close, and closing aborts the load and restores the main window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaktionslogik für LoaderWindow.xaml
    /// </summary>
    public partial class LoaderWindow : Window
    {

        public LoaderWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as Photomizer.People.ImageLoadingViewModel).SetCloseHandler(new IP2Views.CloseHandler(LoaderWindow_CloseRequested));
            // The blur and the disabled state are undone in Window_Closing, so the main window
            // stays unusable until this window closes.
            System.Windows.Application.Current.MainWindow.Effect = new BlurEffect();
            System.Windows.Application.Current.MainWindow.IsEnabled = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var vm = this.DataContext as Photomizer.People.ImageLoadingViewModel;
            // Aborting here means a close from any of these paths also stops the load.
            vm.ImagesViewModel.AbortCommand.Execute(null);
            System.Windows.Application.Current.MainWindow.Effect = null;
            System.Windows.Application.Current.MainWindow.IsEnabled = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void LoaderWindow_CloseRequested(object sender)
        {
            // The view model calls this through the handler registered in Window_Loaded.
            this.Close();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape leaves the window open and runs the abort command of MainVM, not of
                // ImagesViewModel.
                var vm = (this.DataContext as Photomizer.People.ImageLoadingViewModel); if (vm == null) return;
                vm.MainVM.AbortCommand.Execute(null);
            }
        }
    }
}
