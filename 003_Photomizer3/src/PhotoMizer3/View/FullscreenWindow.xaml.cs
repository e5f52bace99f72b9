/*
 * Shows a full-screen window that closes on Escape, F11 or a left click on the toggle element, and
 * makes the application's main window visible again once it closes. Holding Space runs the preview
 * toggle command on press and again on release.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PhotoMizer3.ViewModel;
using PhotoMizer3.View;
using PhotoMizer3.Main;

namespace PhotoMizer3.View
{
    public partial class FullscreenWindow : Window
    {
        #region Initialization

        public FullscreenWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handling

        private void FullscreenWindow_Closed(object sender, EventArgs e)
        {
            // The cast throws if the application's main window is not a MainWindow.
            var window = (MainWindow)Application.Current.MainWindow;
            window.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Held keys repeat KeyDown events, so this flag makes Space toggle once per press and
        /// pairs it with exactly one toggle on release.
        /// </summary>
        private Boolean isPressed = false;
        private void FullScreen_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
                return;
            }

            if (e.Key == Key.F11)
            {
                this.Close();
                return;
            }

            if (e.Key == Key.Space)
            {
                // A null DataContext skips the toggle, but a DataContext of another type makes
                // this cast throw.
                var keyDown = (MainViewModel)Application.Current.MainWindow.DataContext;
                if (keyDown != null && !isPressed)
                {
                    isPressed = true;
                    keyDown.ConvertViewModel.TogglePreviewCommand.Execute(null);
                }
            }
        }

        private void FullScreen_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                var keyDown = (MainViewModel)Application.Current.MainWindow.DataContext;
                if (keyDown != null && isPressed)
                {
                    isPressed = false;
                    keyDown.ConvertViewModel.TogglePreviewCommand.Execute(null);
                }
            }
        }

        private void txtToggle_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.Close();
        }

        #endregion

    }
}
