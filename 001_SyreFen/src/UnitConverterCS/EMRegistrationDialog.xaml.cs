using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Xml;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.IO;
using SyreFen.EMAssemblyDialogs;
using System.Diagnostics;
using Ralbevel.Registration.RegSys4;
using Ralbevel.ApplicationUtils;

namespace Ralbevel.ApplicationAssembly {
    /// <summary>
    /// Interaction logic for EMRegistrationDialog.xaml
    /// </summary>
    public partial class EMRegistrationDialog : Window, System.Windows.Markup.IComponentConnector {

        private void FillMessages() {
            string response;
            XmlTextReader textReader;
            string message;
            string value;

            btnMessage.Visibility = Visibility.Visible;
            gridMessages.Visibility = Visibility.Visible;
            response = null;

            if (LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD == EMREGSYSMODEL.EMRegSysModelVersion4 && RegSys4Registration != null) {
                try {
                    response = (string)RegSys4Registration.GetNewsMessages();
                } catch (RegSys4Exception) {
                    new EMMessageDialog(this, Properties.Resources.ResourceManager.GetObject("RegSys4Error").ToString(), SyreFenAssembly.EMMessageDialogButtons.ButtonOk, SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                }
            } else {
                response = (string)RegSysRegistration.GetNewsMessages();
            }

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
            textReader.XmlResolver = null;
            int msgCount = 0;
            value = null;
            message = null;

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
        private static void OpenNewsLink(string link) {
            Uri uri;
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
                return;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return;
            System.Diagnostics.Process.Start(uri.AbsoluteUri);
        }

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

        private void txtKey_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.V) {
                txtKey_Paste(this, new RoutedEventArgs());
            }
        }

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

                if (nextTextBox != null && textBox.CaretIndex == 0) {
                    nextTextBox.Focus();
                    nextTextBox.Select(nextTextBox.Text.Length, 0);
                }
                return;
            }

            if (e.Key == Key.Return) {
                if (textBox == txtKey5 || textBox == txtEmailForExistingSerialText) {
                    btnRegisterClick(sender, e);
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

            if (nextTextBox != null && textBox.CaretIndex == 6) {
                nextTextBox.Focus();
                nextTextBox.Select(0, 0);
            }
        }

        public void ShowLicenseOverview() {
            btnLicenseClick(this, new RoutedEventArgs());
        }
        private void btnLicenseClick(object sender, RoutedEventArgs e) {
            btnMessage.Visibility = Visibility.Collapsed;
            btnKey.Visibility = Visibility.Collapsed;
            borderStart.Visibility = Visibility.Collapsed;
            btnKeyAddons.Visibility = Visibility.Visible;
            borderAddons.Visibility = Visibility.Visible;

            if (!string.IsNullOrEmpty(MKIMKDBPBEEEFIHKHJKJDEHGPFGFIIFNPIEB)) {
                addonsView.SetAddonInfo(MKIMKDBPBEEEFIHKHJKJDEHGPFGFIIFNPIEB);
            }

            txtHeaderInformation.Text = Properties.Resources.ResourceManager.GetObject("285").ToString();

            if (NLOBMJOJIJDHFAGJFDMMAKCEMCFBJBIBFGCD) {
                btnCloseLicenseText.Text = Properties.Resources.ResourceManager.GetString("135");
            }
        }

        private void btnKeyClick(object sender, RoutedEventArgs e) {
            txtHeaderInformation.Text = Properties.Resources.ResourceManager.GetObject("286").ToString();
            btnMessage.Visibility = Visibility.Visible;
            btnKey.Visibility = Visibility.Visible;
            borderStart.Visibility = Visibility.Visible;
            btnKeyAddons.Visibility = Visibility.Collapsed;
            borderAddons.Visibility = Visibility.Collapsed;
            txtKey_Update(sender, e);
        }

        private void btnCloseLicenseClick(object sender, RoutedEventArgs e) {
            if (NLOBMJOJIJDHFAGJFDMMAKCEMCFBJBIBFGCD && PGCGCAIMEECHEBKNGLFNINLGNMAPFCFFMDLC) {
                Close();
                return;
            }

            txtHeaderInformation.Text = Properties.Resources.ResourceManager.GetObject("286").ToString();
            btnMessage.Visibility = Visibility.Visible;
            btnKey.Visibility = Visibility.Visible;
            borderStart.Visibility = Visibility.Visible;
            btnKeyAddons.Visibility = Visibility.Collapsed;
            borderAddons.Visibility = Visibility.Collapsed;
        }

        #region WPF Designer generated code

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (GDPHHPAPDMMJMFFPIAIINKBEMHIKHDEKGLBF) {
                return;
            }
            GDPHHPAPDMMJMFFPIAIINKBEMHIKHDEKGLBF = true;
            var resourceLocater = new Uri("/EMRegSys3;component/emregistrationdialog.xaml", UriKind.Relative);

            Application.LoadComponent(this, resourceLocater);
        }
        #endregion
    }
}
