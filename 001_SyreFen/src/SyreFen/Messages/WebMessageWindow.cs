/*
 * Shows a remote HTML page as a modal message window. ShowMessage pulls an id from the URL and
 * skips the message if that id is already stored in a registry multi-string value. Otherwise it
 * downloads the page and reads the title, background and window settings from the HTML with
 * patterns from the string table. It then hosts the page in a WebBrowser, optionally under a row
 * holding a close button and a check box. Closing by button, by a link fragment or with the box
 * ticked stores the id, so the message is not shown again.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using Ralbevel.ApplicationUtils;
using SyreFen.Resources;

namespace SyreFen.Messages
{
    internal partial class WebMessageWindow : Window
    {
        /// <summary>
        /// messageId stays null when the URL does not match the id pattern; checkBoxText and
        /// buttonText are filled only from the page's settings.
        /// </summary>
        private string messageId, checkBoxText, buttonText;
        private WebBrowser browser;
        private Grid grid;
        private CheckBox checkBox;
        private Button closeButton;

        public WebMessageWindow()
        {
        }

        public bool? ShowMessage(string url)
        {
            // Group 1 of the pattern is taken as the message id, which is the key used for the
            // registry check and for later writes.
            Match idMatch = Regex.Match(url, StringTable.Get(11018));
            if (idMatch.Success)
            {
                messageId = idMatch.Groups[1].Value;
                if (AppHelper.Instance.ExistsInRegistryMultiString(StringTable.Get(11050), StringTable.Get(11070), messageId))
                {
                    // The window is closed before it is ever shown, so the caller gets false and
                    // no dialog appears.
                    Close();
                    return false;
                }
            }

            var html = DownloadPage(url);
            // DownloadPage returns an empty string on any exception, so a failed download and an
            // empty page both end here.
            if (String.IsNullOrEmpty(html))
            {
                Close();
                Trace.WriteLine(String.Format(StringTable.Get(11088), url), StringTable.Get(11122));
                return false;
            }

            // Matches are stripped before the title and settings are parsed, so those patterns
            // never see the removed text.
            html = Regex.Replace(html, StringTable.Get(11178), "");

            // Subscribed only after the early exits above, so windows closed before this point
            // never run the check-box write.
            Closed += Window_Closed;

            Match titleMatch = Regex.Match(html, StringTable.Get(11212));
            if (titleMatch.Success)
                Title = titleMatch.Groups[StringTable.Get(11304)].Value;
            else
                Title = Application.Current.MainWindow.Title;

            ResizeMode = ResizeMode.CanResize;
            WindowStyle = WindowStyle.SingleBorderWindow;
            Owner = Application.Current.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            KeyDown += Window_KeyDown;

            // The background pattern sets a first value; a matching setting in the loop below
            // replaces it, because the later assignment wins.
            string background = null;
            Match backgroundMatch = Regex.Match(html, StringTable.Get(11318));
            if (backgroundMatch.Success)
                background = backgroundMatch.Groups[StringTable.Get(11392)].Value;

            double top = 0, left = 0;
            // Settings are applied in match order, so a repeated name keeps its last value.
            // int.Parse, double.Parse and bool.Parse throw on malformed values, and the enum casts
            // take the raw integer as given.
            foreach (Match setting in Regex.Matches(html, StringTable.Get(11410)))
            {
                string name = setting.Groups[StringTable.Get(11548)].Value;
                string value = setting.Groups[StringTable.Get(11578)].Value;
                Trace.WriteLine(StringTable.Get(11536) + name + StringTable.Get(11556) + value);
                if (name == StringTable.Get(11596))
                    Width = int.Parse(value);
                else if (name == StringTable.Get(11610))
                    MinWidth = int.Parse(value);
                else if (name == StringTable.Get(11630))
                    MaxWidth = int.Parse(value);
                else if (name == StringTable.Get(11650))
                    Height = int.Parse(value);
                else if (name == StringTable.Get(11666))
                    MinHeight = int.Parse(value);
                else if (name == StringTable.Get(11688))
                    MaxHeight = int.Parse(value);
                else if (name == StringTable.Get(11710))
                    WindowStyle = (WindowStyle) int.Parse(value);
                else if (name == StringTable.Get(11736))
                    ResizeMode = (ResizeMode) int.Parse(value);
                else if (name == StringTable.Get(11760))
                    ShowInTaskbar = bool.Parse(value);
                else if (name == StringTable.Get(11790))
                    checkBoxText = value;
                else if (name == StringTable.Get(11820))
                    buttonText = value;
                else if (name == StringTable.Get(11846))
                    WindowStartupLocation = (WindowStartupLocation) int.Parse(value);
                else if (name == StringTable.Get(11892))
                    left = double.Parse(value);
                else if (name == StringTable.Get(11904))
                    top = double.Parse(value);
                else if (name == StringTable.Get(11914))
                    WindowState = (WindowState) int.Parse(value);
                else if (name == StringTable.Get(11940))
                    background = value;
            }

            if (WindowStartupLocation == WindowStartupLocation.Manual)
            {
                // A negative offset counts from the far edge of the work area: with a work area
                // height of 1040, a Height of 300 and top -20, top becomes 720, which leaves the
                // window 20 pixels above the bottom.
                if (top < 0)
                {
                    top = SystemParameters.WorkArea.Height - Height + top;
                }

                Top = top;

                if (left < 0)
                {
                    left = SystemParameters.WorkArea.Width - Width + left;
                }

                Left = left;
            }

            var hasCloseLink = false;
            // A borderless window without a button, with Alt+F4 suppressed in Window_KeyDown,
            // could only be closed through one of the two close fragments. A page that contains
            // neither is refused rather than shown.
            if (String.IsNullOrEmpty(buttonText) && WindowStyle == WindowStyle.None)
            {
                if (html.Contains(StringTable.Get(11974)) || html.Contains(StringTable.Get(11990)))
                    hasCloseLink = true;
                if (!hasCloseLink)
                {
                    Trace.WriteLine(StringTable.Get(12022), StringTable.Get(11122));
                    Close();
                    return false;
                }
            }

            browser = new WebBrowser();
            browser.Navigating += Browser_Navigating;
            // Loading from a string raises Navigating with a null Uri, which Browser_Navigating
            // ignores.
            browser.NavigateToString(html);
            if (!String.IsNullOrEmpty(checkBoxText) ||
                !String.IsNullOrEmpty(buttonText))
            {
                grid = new Grid();

                // A background is applied only when it starts with the table prefix;
                // BrushConverter parses the rest of the string into a brush.
                if (!String.IsNullOrEmpty(background) && background.StartsWith(StringTable.Get(12140)))
                {
                    var converter = new BrushConverter();
                    grid.Background = (Brush) converter.ConvertFrom(background);
                }

                // Row 0 takes all remaining height for the browser, and row 1 sizes to the
                // controls. The button sits on the right and the check box on the left of the same
                // row.
                RowDefinition row = new RowDefinition();
                row.Height = new GridLength(1, GridUnitType.Star);
                Grid.SetRow(browser, 0);
                grid.RowDefinitions.Add(row);

                row = new RowDefinition();
                row.Height = new GridLength(1, GridUnitType.Auto);
                grid.RowDefinitions.Add(row);

                if (!String.IsNullOrEmpty(buttonText))
                {
                    closeButton = new Button();
                    closeButton.Content = buttonText;
                    closeButton.MinWidth = 50;
                    closeButton.Margin = new Thickness(8, 5, 8, 5);
                    closeButton.VerticalAlignment = VerticalAlignment.Center;
                    closeButton.HorizontalAlignment = HorizontalAlignment.Right;
                    closeButton.Click += CloseButton_Click;
                    Grid.SetRow(closeButton, 1);
                    grid.Children.Add(closeButton);
                }

                if (!String.IsNullOrEmpty(checkBoxText))
                {
                    checkBox = new CheckBox();
                    checkBox.Content = checkBoxText;
                    checkBox.Margin = new Thickness(8, 5, 8, 5);
                    checkBox.VerticalAlignment = VerticalAlignment.Center;
                    checkBox.HorizontalAlignment = HorizontalAlignment.Left;
                    Grid.SetRow(checkBox, 1);
                    grid.Children.Add(checkBox);
                }

                grid.Children.Add(browser);
                Content = grid;
            }
            else
            {
                Content = browser;
            }

            // This blocks until the window closes, and its result is returned to the caller.
            return ShowDialog();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseMessage(false);
        }

        /// <summary>
        /// Covers closes that do not go through CloseMessage. The id is stored when the box is
        /// ticked.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (checkBox != null && checkBox.IsChecked == true)
                AppHelper.Instance.AddRegistryMultiString(StringTable.Get(11050), StringTable.Get(11070), messageId);
        }

        /// <summary>
        /// dontShowAgain forces the id to be stored even when there is no check box or it is
        /// unticked. Focus is handed back to the main window before this one closes.
        /// </summary>
        public void CloseMessage(bool dontShowAgain = false)
        {
            if (dontShowAgain || (checkBox != null && checkBox.IsChecked == true))
                AppHelper.Instance.AddRegistryMultiString(StringTable.Get(11050), StringTable.Get(11070), messageId);

            if (!this.Equals(Application.Current.MainWindow))
                Application.Current.MainWindow.Activate();

            this.Close();
        }

        private void Browser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // A null Uri is the initial string navigation, not a clicked link.
            if (e.Uri == null)
                return;

            // The first fragment closes the message and stores the id only if the box is ticked;
            // the second always stores it.
            if (e.Uri.Fragment == StringTable.Get(11974))
                CloseMessage(false);
            else if (e.Uri.Fragment == StringTable.Get(11990))
                CloseMessage(true);
        }

        private string DownloadPage(string url)
        {
            try
            {
                using (var client = new WebClient())
                {
                    // UTF-8 is set explicitly so that the page text is decoded with that encoding.
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(url);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the method falls through to return an empty string,
                // which ShowMessage treats as a failed download.
                Trace.WriteLine(String.Format(StringTable.Get(12146), url, ex.Message), StringTable.Get(11122));
            }

            return String.Empty;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks Alt+F4 as handled, so the window has to be closed through its button or links.
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F4)
                e.Handled = true;
        }
    }
}
