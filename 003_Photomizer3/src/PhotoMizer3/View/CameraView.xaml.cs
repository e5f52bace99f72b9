/*
 * Shows a webcam capture window over the main window, which it blurs and disables on load and
 * restores when closing. Apply saves the current frame as a JPEG in a product-named folder under
 * the temp directory, hands that file to the images view model, then closes. Cancel and Escape
 * just close. Every exit goes through the Closing handler, which disposes the player and
 * re-enables the main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using WebCamCapture;
using System.IO;
using Ralbevel.Localization;
using Ralbevel.ApplicationUtils;
using PhotoMizer3.ViewModel;
using PhotoMizer3.Properties;
using PhotoMizer3.Main;
using PhotoMizer3.Images;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaction logic for CameraView.xaml
    /// </summary>
    public partial class CameraView : Window
    {
        public CameraView()
        {
            InitializeComponent();
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            string path = System.IO.Path.GetTempPath();
            path = System.IO.Path.Combine(path, AppHelper.Instance.ProductTitle);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // The milliseconds in the timestamp keep two captures taken in the same second from
            // getting the same file name.
            path = System.IO.Path.Combine(path, DateTime.Now.ToString("yyyyMMdd_HHmmssfff"));
            path += ".jpg";

            // The frame must be on disk before AddImageFromFile reads it from this path.
            player.SaveImage(path);
            MainViewModel mainVM = MainViewModel.MainVM;
            ImagesViewModel imagesVM = mainVM.ImagesViewModel;
            imagesVM.AddImageFromFile(path);
            player.Dispose();
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            player.Dispose();
            this.Close();
        }

        private void CameraWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This handler runs for Apply, Cancel, Escape and the no-camera case, so undoing the
            // blur and re-enabling the main window only has to happen here.
            player.Dispose();
            if (System.Windows.Application.Current.MainWindow != null)
            {
                (System.Windows.Application.Current.MainWindow as Window).Effect = null;
            }
            System.Windows.Application.Current.MainWindow.IsEnabled = true;
        }

        private void CameraWindow_Loaded(object sender, RoutedEventArgs e)
        {
            (System.Windows.Application.Current.MainWindow as Window).Effect = new System.Windows.Media.Effects.BlurEffect();
            System.Windows.Application.Current.MainWindow.IsEnabled = false;
            // With no device, the user is told so and the window closes at once, and the Closing
            // handler still restores the main window.
            if (player.Devices == null || player.Devices.IsEmpty)
            {
                var msg = new MessageWindow(TranslationManager.Instance.Translate("No WebCamera detected!").ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None);
                msg.Owner = System.Windows.Application.Current.MainWindow;
                msg.ShowDialog();
                this.Close();
            }
        }

        private void CameraWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through Close, so the main window is still restored in Closing.
            if (e.Key == Key.Escape)
                this.Close();
        }
    }
}
