using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using SyreFen.ViewModels;

namespace Ralbevel.ApplicationAssembly
{
    public partial class EMRegistrationDialog
    {
        // registry values of the registration (HKLM/HKCU): registration links and states
        private string _sInactive;
        private string _sRegistrationFullTypeVital;
        private string _sActivated;
        private string _sRegistrationDemoTypeVital;
        private string _sLicenseDefault;
        private string _sExpired;

        private void txtKey_Paste(object sender, RoutedEventArgs e)
        {
            IDataObject clipboardData = Clipboard.GetDataObject();
            if (clipboardData == null || !clipboardData.GetDataPresent(DataFormats.Text))
            {
                return;
            }

            string key = Regex.Match(clipboardData.GetData(DataFormats.Text).ToString(), "[A-Z0-9]{6}(-[A-Z0-9]{6}){4}", RegexOptions.IgnoreCase).Value.ToUpper();
            if (string.IsNullOrEmpty(key) || key.Length != 34)
            {
                return;
            }

            string[] keyParts = key.Split('-');
            txtKey1.Text = keyParts[0];
            txtKey2.Text = keyParts[1];
            txtKey3.Text = keyParts[2];
            txtKey4.Text = keyParts[3];
            txtKey5.Text = keyParts[4];
        }

        private void txtKey_Update(object sender, RoutedEventArgs e)
        {
            btnRegister.IsEnabled = txtKey1.Text.Length == 6 && txtKey2.Text.Length == 6 && txtKey3.Text.Length == 6
                && txtKey4.Text.Length == 6 && txtKey5.Text.Length == 6;
        }

        private void btnApply_Click_AddonsView(object sender, RoutedEventArgs e)
        {
            RefreshRegistrationDialog();
            btnCloseLicenseClick(sender, e);
        }

        private void SwitchLanguage()
        {
            if (TranslationManager.Instance.CurrentLanguage != null)
                Language = XmlLanguage.GetLanguage(TranslationManager.Instance.CurrentLanguage.IetfLanguageTag);
            UpdateRegistrationButtons();
        }

        private void LoadPicture()
        {
            SyreFenViewModel.Instance.HeaderLogo = new BitmapImage(new Uri("/PhotoMizer3;component/Resources/emlicense.png", UriKind.Relative));
        }

        private void StoreSerialAndEmail(string serial, string email)
        {
            AppHelper.Instance.SetRegistryString("", "SerialNumber", serial);
            AppHelper.Instance.SetRegistryString("", "MailAddress", email);
        }
    }
}
