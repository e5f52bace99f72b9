/*
 * Shows a message in a WPF window with a caller-chosen set of buttons, and turns any http, https
 * or ftp addresses in the text into clickable links. The constructor builds the text inline by
 * inline. Clicking a link opens it through the operating system shell. The inherited ShowDialog
 * keeps the window modal, so button clicks set DialogResult. Calling Show through this type makes
 * it modeless, so any button just closes it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Text.RegularExpressions;

namespace PhotoMizer3.View
{
    public partial class MessageWindow : Window
    {
        private MessageBoxButton btns;
        private MessageBoxImage messageImage;
        /// <summary>
        /// Stays true unless Show is called through this type. OnButtonClick uses it to choose
        /// between setting DialogResult and closing.
        /// </summary>
        private bool isModal;

        public MessageWindow() {
            isModal = true;
            InitializeComponent();
        }

        public MessageWindow(String msg, MessageBoxButton buttons,
                             MessageBoxImage image = MessageBoxImage.None) {

            isModal = true;
            InitializeComponent();
            btns = buttons;

            // Matches a scheme, a host without colons, slashes or spaces, an optional numeric port
            // and an optional path.
            Regex hyperlink = new Regex(@"((http[s]?|ftp):\/?\/?)[^:\/\s]+(:[\d]+)?(\/[\w#!:.?+=&%@!\-\/]+)?", RegexOptions.Compiled);

            var matchResults = hyperlink.Matches(msg);

            // With links present, the inlines are rebuilt below. Otherwise the whole message is
            // set as plain text.
            if (matchResults.Count > 0) {
                txtMessage.Inlines.Clear();
            }
            else {
                txtMessage.Text = msg;
            }

            // Each case makes its own buttons visible. Any other value leaves the buttons as the
            // XAML declares them.
            switch (btns) {
                case MessageBoxButton.OK:
                    buttonOk.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButton.OKCancel:
                    buttonOk.Visibility = Visibility.Visible;
                    buttonCancel.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButton.YesNo:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonNo.Visibility = Visibility.Visible;
                    break;
            case MessageBoxButton.YesNoCancel:
                buttonYes.Visibility = Visibility.Visible;
                buttonNo.Visibility = Visibility.Visible;
                buttonCancel.Visibility = Visibility.Visible;
                break;
            }

            int endPos = 0;
            string mw;

            foreach (Match m in hyperlink.Matches(msg)) {

                string link = m.Groups[0].Value;
                int start = m.Groups[0].Index;
                string descr = m.Groups[0].Value;
                int descrEnd = m.Groups[0].Index + descr.Length;

                // Skipped when two links touch, so no empty run is added.
                if (start > endPos) {
                    mw = msg.Substring(endPos, start - endPos);
                    txtMessage.Inlines.Add(mw);
                }

                Hyperlink l = new Hyperlink();
                l.NavigateUri = new Uri(link);
                l.Foreground = txtMessage.Foreground;
                l.Inlines.Add(descr);

                // A Hyperlink in a TextBlock does not navigate by itself, so this handler opens
                // it.
                l.RequestNavigate += OnRequestNavigate;

                txtMessage.Inlines.Add(l);

                endPos = descrEnd;
            }

            // Adds the text after the last link, such as " now" from position 14.
            if (matchResults.Count > 0 && endPos < msg.Length) {
                mw = msg.Substring(endPos, msg.Length - endPos);
                txtMessage.Inlines.Add(mw);

            }
        }


        /// <summary>
        /// Declared with new, not override, so calls made through a Window reference skip this and
        /// leave isModal true.
        /// </summary>
        public new void Show() {
            isModal = false;
            base.Show();
        }

        private void OnRequestNavigate(object sender, RequestNavigateEventArgs e) {
            Process.Start(new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
        }

        private void OnButtonClick(object sender, RoutedEventArgs e) {
            // Setting DialogResult on a window opened with Show throws, so it just closes.
            if (!isModal) {
                Close();
                return;
            }
            // Setting DialogResult closes the dialog, and ShowDialog returns that value.
            if (sender == buttonYes) {
                this.DialogResult = true;
            }
            else {
                if (sender == buttonOk) {
                    this.DialogResult = true;
                }
                else {
                    if (sender == buttonCancel) {
                        this.DialogResult = false;
                    }
                    else {
                        if (sender == buttonNo) {
                            this.DialogResult = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closing without a DialogResult makes ShowDialog return false.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape)
                Close();
        }
    }
}
