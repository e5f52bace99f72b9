/*
 * Collects a first name, last name and email address for product registration, sends them as a
 * query string to a request URL read from the registry, and hands the server's reply back to the
 * caller as a serial. The constructor picks the header and body text from two registry values and
 * the caller's message, and Window_Loaded prefills the fields from values stored by an earlier
 * submission. Enter in the first name moves to the last name, Enter there moves to the email, and
 * Enter in the email or the apply button runs SubmitRegistration. That method closes with
 * DialogResult true and SERIAL set only when the reply is longer than five characters and matches
 * neither sentinel string. Every other outcome either shows a message and keeps the dialog open,
 * or closes it with false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Microsoft.Win32;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using static Ralbevel.ApplicationAssembly.EMApplicationAssembly;

namespace Ralbevel.ApplicationAssembly
{
    public partial class EMRegistrationEmailDialog : Window
    {
        /// <summary>
        /// Checked before each error or info dialog; when it is null, the dialog is parented to
        /// Owner instead.
        /// </summary>
        WindowInteropHelper applicationWindowOwner;
        EMREGSYSMODEL emRegSysModel;
        /// <summary>
        /// Holds the raw server reply after a successful submission, for the caller to read when
        /// ShowDialog returns true.
        /// </summary>
        public string SERIAL;

        /// <summary>
        /// Base address that SubmitRegistration appends the query string to; it is read once, in
        /// the constructor.
        /// </summary>
        private string requestUrl;

        public EMRegistrationEmailDialog(Window owner, EMREGSYSMODEL emRegSysModel, string message, bool bForceMessage = false)
        {
            InitializeComponent();

            this.Owner = owner;
            this.emRegSysModel = emRegSysModel;
            txtHeaderProduct.Text = AppHelper.Instance.ProductTitle;
            MessageBoxImage.Visibility = Visibility.Visible;
            MessageBoxImage.Source = new BitmapImage(new Uri(@"Images/icon-info.png", UriKind.Relative));

            // Each lookup names LocalMachine and CurrentUser as the keys to search and null as the
            // fallback value.
            requestUrl = AppHelper.Instance.GetRegistryString("", "LicenseRequestUrl", null, new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser });
            var licenseState = AppHelper.Instance.GetRegistryString("", "FloatingLicense", null, new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser });
            // With no request URL configured, the caller's message is shown. Otherwise the text
            // depends on the license value, and a value other than the two compared here leaves
            // the body text as it was.
            if ((!String.IsNullOrEmpty(requestUrl)) && requestUrl.Length > 0)
            {
                if (licenseState == "#eggregister_n12")
                {
                    txtHeaderInformation.Text = TranslationManager.Instance.GetString("#dialog_registration_header_2_text");
                    txtContent.Text = TranslationManager.Instance.GetString("#dialog_registration_header_1_text");
                }
                else if (licenseState == "#eggregister_n13")
                {
                    txtHeaderInformation.Text = TranslationManager.Instance.GetString("#dialog_registration_header_2_internal_Server");
                    txtContent.Text = TranslationManager.Instance.GetString("#dialog_registration_header_1_internal_Server");
                }
            }
            else
            {
                txtContent.Text = message;
            }

            // bForceMessage lets the caller's message replace the text chosen above, but only when
            // it is longer than ten characters and does not start with the first sentinel.
            if (bForceMessage)
            {
                if ((message.Length > 10) && !message.StartsWith("#eggregister_n12"))
                {
                    txtContent.Text = message;
                }
            }
        }

        private void gridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            // Minimizing also minimizes the owner, so both windows leave the screen together.
            this.WindowState = WindowState.Minimized;
            if (this.Owner != null)
                this.Owner.WindowState = WindowState.Minimized;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Treats a successful DNS lookup of a fixed host name as a sign of network access; any
        /// exception, including a failed name resolution, yields false.
        /// </summary>
        private bool TestConnection()
        {
            try
            {
                Dns.GetHostEntry("www.google.de");
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void txtFirstname_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                txtLastname.Focus();
                // Select(0, 0) puts the caret at the start without selecting existing text.
                txtLastname.Select(0, 0);
            }
        }

        private void txtLastname_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                txtEmail.Focus();
                txtEmail.Select(0, 0);
            }
        }

        private void txtEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SubmitRegistration();
            }
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            SubmitRegistration();
        }

        private void SubmitRegistration()
        {
            // The wait cursor is cleared on every exit path below, before any message dialog is
            // shown.
            Mouse.OverrideCursor = Cursors.Wait;
            if (!TestConnection())
            {
                Mouse.OverrideCursor = null;
                if (applicationWindowOwner != null)
                    new EMMessageDialog(applicationWindowOwner.Handle, TranslationManager.Instance.Translate("#dialog_registration_header_2_text").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                else
                    new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("#dialog_registration_header_2_text").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                return;
            }

            // Builds on a local copy, so requestUrl stays the bare base address when the user
            // submits again after an invalid email.
            string url = requestUrl;

            // email_validated
            if (txtEmail.Text == null || txtEmail.Text.Length == 0 || !Regex.IsMatch(txtEmail.Text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.IgnoreCase))
            {
                Mouse.OverrideCursor = null;
                if (applicationWindowOwner != null)
                    new EMMessageDialog(applicationWindowOwner.Handle, TranslationManager.Instance.Translate("#your_email_is_invalid").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                else
                    new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("#your_email_is_invalid").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                return;
            }

            string lname = txtLastname.Text;
            string fname = txtFirstname.Text;
            string email = txtEmail.Text;

            var stringData = new string[] { "?cus_surname=", fname, "&cus_tit=", lname, "&cus_val=", email };

            string sendData = String.Concat(stringData);

            var language = TranslationManager.Instance.CurrentLanguage;
            if (language != null)
            {
                // A language named de-DE is sent as language=de_DE; with no current language, the
                // parameter is left out.
                string languageName = language.Name.Replace("-", "_");
                sendData = sendData + "&language=" + languageName;
            }
            url = url + sendData;

            string message = "";
            try
            {
                WebClient webClient = new WebClient();
                // NoCacheNoStore makes each submission a fresh request, so an earlier reply is not
                // served from a cache.
                webClient.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                webClient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)");
                webClient.Headers.Add("Accept", "*/*");
                // The whole response body, read as text, becomes message; the comparisons below
                // decide what it means.
                var receiveStream = webClient.OpenRead(url);

                using (StreamReader reader = new StreamReader(receiveStream))
                {
                    message = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, ex.Message);
                // Any failure to reach or read the server becomes the same sentinel the server
                // itself can return, so both follow the contact-message path below.
                message = "#eggregister_n13";
            }
            Mouse.OverrideCursor = null;

            if (message == "#eggregister_n13")
            {
                if (applicationWindowOwner != null)
                    new EMMessageDialog(applicationWindowOwner.Handle, TranslationManager.Instance.Translate("#developer_contact_text").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                else
                    new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("#developer_contact_text").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                DialogResult = false;
                return;
            }
            // On this sentinel the entered details are saved to the registry and an information
            // message is shown. The dialog still closes with false and no serial.
            if (message == "#eggregister_n12")
            {
                AppHelper.Instance.SetRegistryString("", "MailAddress", email);
                AppHelper.Instance.SetRegistryString("", "LastName", lname);
                AppHelper.Instance.SetRegistryString("", "FirstName", fname);
                if (applicationWindowOwner != null)
                    new EMMessageDialog(applicationWindowOwner.Handle, TranslationManager.Instance.Translate("#transmit_registration_message_2").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Information).ShowDialog();
                else
                    new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("#transmit_registration_message_2").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Information).ShowDialog();
                DialogResult = false;
                return;
            }
            // Replies of five characters or fewer, including an empty body, give no serial: the
            // dialog closes with false and nothing is stored.
            if (message.Length <= 5)
            {
                DialogResult = false;
                return;
            }
            // Any longer reply is taken as the serial. Storing the names here is what lets
            // Window_Loaded prefill them next time.
            AppHelper.Instance.SetRegistryString("", "MailAddress", email);
            AppHelper.Instance.SetRegistryString("", "LastName", lname);
            AppHelper.Instance.SetRegistryString("", "FirstName", fname);
            this.SERIAL = message;
            DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Names are restored only when a stored email exists; an empty stored name keeps
            // whatever text the box already holds.
            var mailAddress = AppHelper.Instance.GetRegistryString("", "MailAddress", null, null);
            if (mailAddress != null && mailAddress.Length > 0)
            {
                txtEmail.Text = mailAddress;
                var lastName = AppHelper.Instance.GetRegistryString("", "LastName", null, null);
                txtLastname.Text = lastName != null && lastName.Length > 0 ? lastName : txtLastname.Text;
                var firstName = AppHelper.Instance.GetRegistryString("", "FirstName", null, null);
                txtFirstname.Text = firstName != null && firstName.Length > 0 ? firstName : txtFirstname.Text;
            }
        }
    }
}
