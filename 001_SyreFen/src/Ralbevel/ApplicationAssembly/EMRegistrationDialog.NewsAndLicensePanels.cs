/*
 * Drives two panels of the registration dialog: a news list and a license/add-ons view that swaps
 * with the key-entry view, plus key-entry keyboard handling. News XML comes from the RegSys4
 * singleton or the older RegSys singleton, depending on `_eREGSYSMODEL`. Up to three messages are
 * parsed into paired text/button controls, and each button's content doubles as the link it opens.
 * The license, key and close handlers toggle the same five controls, so they have to stay in step
 * to keep exactly one view showing.
 */
using System;
using System.Windows;
using System.Xml;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.IO;
using Ralbevel.Localization;
using System.Diagnostics;
using Ralbevel.Registration.RegSys4;
using Ralbevel.ApplicationUtils;

namespace Ralbevel.ApplicationAssembly {
    /// <summary>
    /// Interaction logic for EMRegistrationDialog.xaml
    /// </summary>
    public partial class EMRegistrationDialog : Window {

        /// <summary>
        /// Shows the news area, fetches the news XML and fills up to three news slots; the area is
        /// hidden again when there is no response.
        /// </summary>
        private void FillMessages() {
            string response;
            XmlTextReader textReader;
            string message;
            string value;

            btnMessage.Visibility = Visibility.Visible;
            gridMessages.Visibility = Visibility.Visible;
            response = null;

            // A RegSys4Exception only shows an error dialog, so `response` stays null and the null
            // check below hides the news area.
            if (_eREGSYSMODEL == EMREGSYSMODEL.EMRegSysModelVersion4 && RegSys4.Instance != null) {
                try {
                    response = RegSys4.Instance.GetNewsXML();
                } catch (RegSys4Exception) {
                    new EMMessageDialog(this, TranslationManager.Instance.GetString("RegSys4Error"), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).ShowDialog();
                }
            } else {
                response = Ralbevel.Registration.RegSys.RegSys.Instance.GetNewsXML();
            }

            // A response containing the marker `&#x1;` hides the controls but parsing still
            // continues below.
            if (!string.IsNullOrEmpty(response) && response.Contains("&#x1;")) {
                btnMessage.Visibility = Visibility.Hidden;
                gridMessages.Visibility = Visibility.Hidden;
            }

            if (response == null) {
                btnMessage.Visibility = Visibility.Hidden;
                gridMessages.Visibility = Visibility.Hidden;
                return;
            }

            textReader = new XmlTextReader(new StringReader(response));
            // With no resolver, the parser does not fetch external DTDs or entities referenced by
            // the response.
            textReader.XmlResolver = null;
            int msgCount = 0;
            value = null;
            message = null;

            // Each `message` element bumps the counter, and Subject/Text values are written to the
            // slot for the current count on every node read. For example, the slot is rewritten
            // until the second `message` is reached, so it ends with the last Subject and Text
            // read before it. Messages after the third are counted but not shown. A slot can
            // briefly show the previous message's values until new ones are read.
            while (textReader.Read()) {
                if (textReader.NodeType == XmlNodeType.Element && textReader.Name == "message") {
                    msgCount++;
                }
                if (textReader.NodeType == XmlNodeType.Element && textReader.Name == "Subject") {
                    value = textReader.ReadString();
                }
                if (textReader.NodeType == XmlNodeType.Element && textReader.Name == "Text") {
                    message = textReader.ReadString();
                }

                if (msgCount == 1) {
                    txtNews1.Text = (value);
                    btnNews1.Content = (message);
                } else if (msgCount == 2) {
                    txtNews2.Text = (value);
                    btnNews2.Content = (message);
                } else if (msgCount == 3) {
                    txtNews3.Text = (value);
                    btnNews3.Content = (message);
                }
            }
            textReader.Close();
        }
        /// <summary>
        /// Opens the link with the shell only if it parses as an absolute URI with an http or https
        /// scheme; anything else is silently ignored.
        /// </summary>
        private static void OpenNewsLink(string link) {
            Uri uri;
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
                return;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return;
            System.Diagnostics.Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
        }

        private void btnMessageClick(object sender, RoutedEventArgs e) {
            FillMessages();
        }

        /// <summary>
        /// The button's Content is the Text value from the news XML, used as the link; an empty
        /// slot does nothing.
        /// </summary>
        private void btnNews1Click(object sender, RoutedEventArgs e) {
            if (string.IsNullOrEmpty((string)btnNews1.Content))
                return;
            OpenNewsLink((string)btnNews1.Content);
        }

        private void btnNews2Click(object sender, RoutedEventArgs e) {
            if (string.IsNullOrEmpty((string)btnNews2.Content))
                return;
            OpenNewsLink((string)btnNews2.Content);
        }

        private void btnNews3Click(object sender, RoutedEventArgs e) {
            if (string.IsNullOrEmpty((string)btnNews3.Content))
                return;
            OpenNewsLink((string)btnNews3.Content);
        }

        /// <summary>
        /// Only the left Ctrl key is checked; Ctrl+V is routed to txtKey_Paste.
        /// </summary>
        private void txtKey_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.V) {
                txtKey_Paste(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Moves focus between the five key boxes as the caret reaches either end of a box.
        /// </summary>
        private void txtKey_KeyDown(object sender, KeyEventArgs e) {
            TextBox textBox = (TextBox)sender;
            TextBox nextTextBox = null;

            if (e.Key == Key.Back) {
                if (textBox == txtKey5)
                    nextTextBox = txtKey4;
                else if (textBox == txtKey4)
                    nextTextBox = txtKey3;
                else if (textBox == txtKey3)
                    nextTextBox = txtKey2;
                else if (textBox == txtKey2)
                    nextTextBox = txtKey1;

                // Backspace jumps to the end of the previous box only when the caret is already at
                // position 0 of a box after the first.
                if (nextTextBox != null && textBox.CaretIndex == 0) {
                    nextTextBox.Focus();
                    nextTextBox.Select(nextTextBox.Text.Length, 0);
                }
                return;
            }

            // Enter submits only from the last key box or the existing-serial email box.
            if (e.Key == Key.Return) {
                if (textBox == txtKey5 || textBox == txtEmailForExistingSerialText) {
                    GetDeclarationAndRegister(sender, e);
                }
                return;
            }

            if (textBox == txtKey4)
                nextTextBox = txtKey5;
            else if (textBox == txtKey3)
                nextTextBox = txtKey4;
            else if (textBox == txtKey2)
                nextTextBox = txtKey3;
            else if (textBox == txtKey1)
                nextTextBox = txtKey2;

            // Typing in boxes 1–4 advances to the start of the next box once the caret sits at
            // index 6.
            if (nextTextBox != null && textBox.CaretIndex == 6) {
                nextTextBox.Focus();
                nextTextBox.Select(0, 0);
            }
        }

        /// <summary>
        /// Public entry that opens the license/add-ons view by reusing the click handler.
        /// </summary>
        public void ShowLicenseOverview() {
            btnLicenseClick(this, new RoutedEventArgs());
        }
        /// <summary>
        /// Hides the key-entry controls and shows the add-ons panel, loading it from `_sAddonsLIC`
        /// when that is non-empty.
        /// </summary>
        private void btnLicenseClick(object sender, RoutedEventArgs e) {
            btnMessage.Visibility = Visibility.Collapsed;
            btnKey.Visibility = Visibility.Collapsed;
            borderStart.Visibility = Visibility.Collapsed;
            btnKeyAddons.Visibility = Visibility.Visible;
            borderAddons.Visibility = Visibility.Visible;

            if (!string.IsNullOrEmpty(_sAddonsLIC)) {
                addonsView.SetAddonInfo(_sAddonsLIC);
            }

            txtHeaderInformation.Text = TranslationManager.Instance.GetString("285");

            // In update-only mode the close button's label is replaced.
            if (_bUpdateOnly) {
                btnCloseLicenseText.Text = TranslationManager.Instance.GetString("135");
            }
        }

        private void btnKeyClick(object sender, RoutedEventArgs e) {
            txtHeaderInformation.Text = TranslationManager.Instance.GetString("286");
            btnMessage.Visibility = Visibility.Visible;
            btnKey.Visibility = Visibility.Visible;
            borderStart.Visibility = Visibility.Visible;
            btnKeyAddons.Visibility = Visibility.Collapsed;
            borderAddons.Visibility = Visibility.Collapsed;
            // Restores the key-entry view and then refreshes the key boxes through txtKey_Update.
            txtKey_Update(sender, e);
        }

        private void btnCloseLicenseClick(object sender, RoutedEventArgs e) {
            // Closes the window only when it is both update-only and closeable; otherwise it
            // restores the key-entry view like btnKeyClick, but without calling txtKey_Update.
            if (_bUpdateOnly && _bCloseAble) {
                Close();
                return;
            }

            txtHeaderInformation.Text = TranslationManager.Instance.GetString("286");
            btnMessage.Visibility = Visibility.Visible;
            btnKey.Visibility = Visibility.Visible;
            borderStart.Visibility = Visibility.Visible;
            btnKeyAddons.Visibility = Visibility.Collapsed;
            borderAddons.Visibility = Visibility.Collapsed;
        }
    }
}
