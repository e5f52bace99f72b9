/*
 * Code-behind for the conversion view. It forwards reset requests to the embedded image view. It
 * opens a fullscreen preview over the hidden main window and shows a modal input dialog when the
 * image view loads. It also resizes the list column as the list grid shows or hides and opens the
 * teaser link through the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PhotoMizer3.ViewModel;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaction logic for ConvertView.xaml
    /// </summary>
    public partial class ConvertView : UserControl
    {
        public ConvertView()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        private void PlayPreview_Click(object sender, MouseButtonEventArgs e)
        {
            // The cast assumes the DataContext is a ConvertViewModel. Without a current image
            // there is nothing to preview, so the click is ignored.
            ConvertViewModel vm = (ConvertViewModel)this.DataContext;
            if (vm.MainVM.ImagesViewModel.CurrentImage == null)
                return;

            MainWindow mw = (MainWindow)Application.Current.MainWindow;
            mw.fullscreenWindow = new FullscreenWindow { DataContext = vm };           
            // Clearing the main window's reference on close marks that no fullscreen window is
            // open any more.
            mw.fullscreenWindow.Closed += delegate(System.Object senderNew, EventArgs args) { mw.fullscreenWindow = null; };
            // The main window is hidden before the preview is shown, and nothing in this handler
            // makes it visible again.
            mw.Visibility = System.Windows.Visibility.Hidden;
            mw.fullscreenWindow.Show();
        }

        /// <summary>
        /// Resets zoom scaling back to the entire image.
        /// </summary>
        /// <param name="split">True if something should happen to only one side of the image, false if zoom transform should reset.</param>
        public void ResetModeSettings(bool split)
        {
            ImageContextView.ResetModeSettings(split);
        }

        /// <summary>
        /// Resets zoom scaling back to the entire image.
        /// </summary>
        public void ResetZoomScale(bool bNewImage = false, bool bImageResized = false)
        {
           ImageContextView.ResetZoomScale(bNewImage, bImageResized);           
        }

        
       private void ImageContextView_Loaded(object sender, RoutedEventArgs e)
        {
           InputStringView inputStringView = new InputStringView();
           inputStringView.Owner =  (MainWindow)Application.Current.MainWindow;

          
           // ShowDialog blocks until the dialog closes, and the dialog appears every time the
           // image view raises Loaded.
           inputStringView.ShowDialog();
         
        }

        private void gridList_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both Visible and Hidden keep the star-sized column, and only Collapsed switches it
            // to Auto so it can shrink to its empty content.
            if (gridList.Visibility != System.Windows.Visibility.Collapsed)
                rootColumnListView.Width = new GridLength(260, GridUnitType.Star);
            else
                rootColumnListView.Width = new GridLength(0, GridUnitType.Auto);
        }

        private void TeaserHyperlink_Click(object sender, RoutedEventArgs e)
        {
            string Url = TeaserHyperlink.NavigateUri.AbsoluteUri;
            if (Url != null)
            {
                if (Url.Length > 0)
                {
                    // UseShellExecute lets the shell open the URL with its registered handler
                    // rather than treating it as an executable path.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Url) { UseShellExecute = true });
                }
            }
        }
    }
}
