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
            if (clipboardData != null && clipboardData.GetDataPresent(DataFormats.Text))
            {
                FillKeyFields(clipboardData.GetData(DataFormats.Text).ToString());
            }
        }

        /// <summary>
        /// Fills the five key fields from the first licence key (6-character groups, 34 characters) in text; false when it holds none.
        /// </summary>
        private bool FillKeyFields(string text)
        {
            string keyText = Regex.Match(text, "[A-Z0-9]{6}(-[A-Z0-9]{6}){4}", RegexOptions.IgnoreCase).Value.ToUpper();
            if (String.IsNullOrEmpty(keyText) || keyText.Length != 34)
            {
                return false;
            }

            string[] keyParts = keyText.Split('-');
            this.txtKey1.Text = keyParts[0];
            this.txtKey2.Text = keyParts[1];
            this.txtKey3.Text = keyParts[2];
            this.txtKey4.Text = keyParts[3];
            this.txtKey5.Text = keyParts[4];
            return true;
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
