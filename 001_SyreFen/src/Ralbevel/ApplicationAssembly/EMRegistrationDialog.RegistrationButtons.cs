/*
 * Picks which registration buttons the dialog shows, using registry values and the RegSys4
 * application state, and handles the buttons that open the license key panel or request a license.
 * UpdateRegistrationButtons fills the _s fields that OnRequestLicenseClick reads later, so a
 * request made before it runs sees those fields unset. Under the version 4 model, a request goes
 * through an email dialog, and the serial it returns is split across the five key boxes. Other
 * requests open the stored registration target through the shell.
 */
namespace Ralbevel.ApplicationAssembly
{
    using ApplicationUtils;
    using static Ralbevel.ApplicationAssembly.EMApplicationAssembly;
    using System;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Markup;
    using RegSys4 = Ralbevel.Registration.RegSys4.RegSys4;

    public partial class EMRegistrationDialog : System.Windows.Window
    {
        private void UpdateRegistrationButtons()
        {
            // Every button except Enter License Key starts collapsed. Start Demo Version and Start
            // Full Version are never made visible in this method.
            this.btnEnterLicenseKey.Visibility = Visibility.Visible;
            this.btnStartDemoVersion.Visibility = Visibility.Collapsed;
            this.btnGetDemoLicense.Visibility = Visibility.Collapsed;
            this.btnBuyFullVersion.Visibility = Visibility.Collapsed;
            this.btnGetFreeLicense.Visibility = Visibility.Collapsed;
            this.btnStartFullVersion.Visibility = Visibility.Collapsed;
            // Each lookup passes both the LocalMachine and CurrentUser hives with a null default.
            // A missing value leaves the field null, which is what the null checks below test.
            this._sRegistrationFullTypeVital = AppHelper.Instance.GetRegistryString(string.Empty, "RegistrationFullTypeVital", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            this._sActivated = AppHelper.Instance.GetRegistryString(string.Empty, "activated", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            this._sInactive = AppHelper.Instance.GetRegistryString(string.Empty, "inactive", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            // The default-license and demo values are refreshed only under the version 4 model
            // with a live RegSys4 instance. Otherwise those fields keep whatever an earlier call
            // stored.
            if ((this._eREGSYSMODEL == EMREGSYSMODEL.EMRegSysModelVersion4) && (RegSys4.Instance != null))
            {
                // The expired value is read only while the application state is the enum default
                // or PREACTIVATED.
                if ((RegSys4.Instance.GetApplicationState() == default(RegSys4.ApplicationState)) || (RegSys4.Instance.GetApplicationState() == RegSys4.ApplicationState.PREACTIVATED))
                {
                    this._sExpired = AppHelper.Instance.GetRegistryString(string.Empty, "expired", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
                }
                this._sLicenseDefault = AppHelper.Instance.GetRegistryString(string.Empty, "LicenseDefault", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
                this._sRegistrationDemoTypeVital = AppHelper.Instance.GetRegistryString(string.Empty, "RegistrationDemoTypeVital", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            }
            // These checks run in order, and each later match overwrites the type, so later checks
            // take precedence. For example, if both RegistrationFullTypeVital and activated are
            // set, the result is e_FULL_WITH_DEMO. If none match, the type keeps its previous
            // value.
            if (this._sRegistrationFullTypeVital != null)
            {
                this._eRegistrationType = RegistrationType.e_FREE_VERSION;
            }
            if (this._sRegistrationDemoTypeVital != null)
            {
                this._eRegistrationType = RegistrationType.e_FULL_WITHOUT_DEMO;
            }
            if (this._sActivated != null)
            {
                this._eRegistrationType = RegistrationType.e_FULL_WITH_DEMO;
            }
            // A non-empty inactive value combined with a known LicenseDefault overrides everything
            // above. With inactive set and LicenseDefault "Preactivated", the result is
            // e_FULL_WITHOUT_DEMO, so only Enter License Key and Buy Full Version show. An
            // unrecognised LicenseDefault leaves the earlier result.
            if ((this._sInactive != null) && (this._sInactive.Length > 0) && (this._sLicenseDefault != null))
            {
                if (this._sLicenseDefault.Equals("ReadyToPrep"))
                {
                    this._eRegistrationType = RegistrationType.e_FULL_WITH_DEMO;
                }
                else if (this._sLicenseDefault.Equals("ReadyToAct"))
                {
                    this._eRegistrationType = RegistrationType.e_FREE_VERSION;
                }
                else if (this._sLicenseDefault.Equals("Preactivated"))
                {
                    this._eRegistrationType = RegistrationType.e_FULL_WITHOUT_DEMO;
                }
            }
            // Only the buttons matching the final type are added on top of Enter License Key.
            // e_FULL_WITH_DEMO is the one case that adds two.
            if (this._eRegistrationType == RegistrationType.e_FREE_VERSION)
            {
                this.btnGetFreeLicense.Visibility = Visibility.Visible;
            }
            else if (this._eRegistrationType == RegistrationType.e_FULL_WITHOUT_DEMO)
            {
                this.btnBuyFullVersion.Visibility = Visibility.Visible;
            }
            else if (this._eRegistrationType == RegistrationType.e_FULL_WITH_DEMO)
            {
                this.btnGetDemoLicense.Visibility = Visibility.Visible;
                this.btnBuyFullVersion.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Disabling borderStart blocks the start area while the license panel is open. Neither
        /// argument is read, so the method can be called with a null event, as the request handler
        /// does.
        /// </summary>
        private void OnEnterLicenseKeyClick(object c, RoutedEventArgs e)
        {
            this.borderStart.IsEnabled = false;
            this.borderLicense.Visibility = Visibility.Visible;
            this.btnMessage.Visibility = Visibility.Collapsed;
        }

        private void OnRequestLicenseClick(object c, RoutedEventArgs e)
        {
            // The email route needs the version 4 model, a RegSys4 instance and an inactive value
            // that passes IsValidUrl. Anything else falls through to opening the registration
            // target.
            if ((this._eREGSYSMODEL == EMREGSYSMODEL.EMRegSysModelVersion4) && (RegSys4.Instance != null) && (this._sInactive != null) && this._sInactive.IsValidUrl())
            {
                // The request is refused only when no network is available and the state is still
                // the default. Any other state continues even when offline.
                if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() && (RegSys4.Instance.GetApplicationState() == default(RegSys4.ApplicationState)))
                {
                    if (this.wih != null)
                    {
                        new EMMessageDialog(this.wih.Handle, Application.Current.FindResource("RegistrationNotAvailableMessage").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                    }
                    else
                    {
                        new EMMessageDialog(this.Owner, Application.Current.FindResource("RegistrationNotAvailableMessage").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                    }
                    return;
                }

                EMRegistrationEmailDialog dialog;
                // TryFindResource can return null, and the ?? keeps string.Format from throwing.
                // The product title fills the {0} placeholder.
                string text1 = (string) Application.Current.TryFindResource("RegistrationEmailRequestText");
                if ((this._eREGSYSMODEL == EMREGSYSMODEL.EMRegSysModelVersion4) && (RegSys4.Instance.GetApplicationState() == default(RegSys4.ApplicationState)))
                {
                    text1 = (string) Application.Current.TryFindResource("RegistrationEmailActivationText");
                }
                text1 = string.Format(text1 ?? string.Empty, AppHelper.Instance.ProductTitle);
                if (this.wih != null)
                {
                    dialog = new EMRegistrationEmailDialog(this, this._eREGSYSMODEL, text1, false);
                }
                else
                {
                    dialog = new EMRegistrationEmailDialog(this.Owner, this._eREGSYSMODEL, text1, false);
                }

                // Only an explicit true result continues. A cancelled or closed dialog ends the
                // request.
                bool? nullable = dialog.ShowDialog();
                if (nullable != true)
                {
                    return;
                }
                string serial = dialog.SERIAL;
                if ((serial == null) || (serial.Length <= 0))
                {
                    return;
                }
                // The pattern finds the first run of five six-character groups anywhere in the
                // serial and uppercases it. Five groups of six plus four hyphens gives 34
                // characters. When there is no match, Value is empty and the method returns.
                string key = Regex.Match(serial, "[A-Z0-9]{6}(-[A-Z0-9]{6}){4}", RegexOptions.IgnoreCase).Value.ToUpper();
                if (string.IsNullOrEmpty(key) || (key.Length != 34))
                {
                    return;
                }
                string[] parts = key.Split(new char[] { '-' });
                if (parts.Length != 5)
                {
                    return;
                }
                this.txtKey1.Text = parts[0];
                this.txtKey2.Text = parts[1];
                this.txtKey3.Text = parts[2];
                this.txtKey4.Text = parts[3];
                this.txtKey5.Text = parts[4];
                // The existing click handler is reused to open the license panel before the key
                // boxes are locked.
                this.OnEnterLicenseKeyClick(this.btnEnterLicenseKey, null);
                this.RegisterHeaderText.Text = Application.Current.FindResource("RegisterHeaderTextLicenseKey").ToString();
                // Disabling paste and making the boxes read-only keeps the received key from being
                // edited before it is submitted.
                this.btnCopyFromClipboard.IsEnabled = false;
                this.txtKey1.IsReadOnly = true;
                this.txtKey2.IsReadOnly = true;
                this.txtKey3.IsReadOnly = true;
                this.txtKey4.IsReadOnly = true;
                this.txtKey5.IsReadOnly = true;
            }
            else if (this._sRegistrationFullTypeVital.IsValidUrl())
            {
                // UseShellExecute lets the system open a URL or file with its associated handler
                // instead of starting it as an executable.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(this._sRegistrationFullTypeVital) { UseShellExecute = true });
            }
            else if (!string.IsNullOrEmpty(this._sRegistrationFullTypeVital) && System.IO.File.Exists(this._sRegistrationFullTypeVital))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(this._sRegistrationFullTypeVital) { UseShellExecute = true });
            }
            else
            {
                // When the target is neither a URL nor an existing file, nothing opens and only a
                // trace line is written.
                System.Diagnostics.Trace.WriteLine(string.Concat("Registration target could not be opened: ", this._sRegistrationFullTypeVital), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
            }
        }
    }
}
