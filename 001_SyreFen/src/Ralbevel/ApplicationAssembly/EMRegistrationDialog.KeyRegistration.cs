/*
 * Handles the key-entry step of the registration dialog. It joins the five key boxes into one
 * serial, checks its shape, and then registers it. The version 4 registration system is used when
 * `_eREGSYSMODEL` selects it and its instance exists; otherwise the older `RegSys` is used. Each
 * outcome is shown by setting the same three controls: `imgKeyInfo`, `txtKeyInfo` and
 * `dockKeyInfo`. Most outcomes also relabel the close button, and `RefreshRegistrationDialog` runs
 * after every path that does not return early. `CloseLicense` hides the licence panel and gives
 * control back to the start panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;

using Ralbevel.Registration.RegSys;
using Ralbevel.Registration.RegSys4;

using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;

namespace Ralbevel.ApplicationAssembly
{
    #region EMRegistrationDialog

    /// <summary>
    /// Managed licence selection and installation.
    /// </summary>
    public partial class EMRegistrationDialog : Window
    {
        #region Methods

        /// <summary>
        /// Click event for installing the license
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void GetDeclarationAndRegister(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays until reset; the invalid-key and invalid-email early returns
            // and the version 4 branch clear it before leaving.
            Mouse.OverrideCursor = Cursors.Wait;

            string serial;
            // Parts are joined with hyphens, so boxes holding "ab12cd", "EF34GH" and so on become
            // "ab12cd-EF34GH-...", which the next step uppercases.
            serial = this.txtKey1.Text + "-" + this.txtKey2.Text + "-" + this.txtKey3.Text + "-" + this.txtKey4.Text + "-" + this.txtKey5.Text;

            // extract the key in its expected format
            string correctedSerial = Regex.Match(serial, "[A-Z0-9]{6}(-[A-Z0-9]{6}){4}", RegexOptions.IgnoreCase).Value.ToUpper();
            // No match leaves an empty string, which shows the invalid-key message and stops
            // before any registration call.
            if (string.IsNullOrEmpty(correctedSerial))
            {
                this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                this.txtKeyInfo.Text = TranslationManager.Instance.GetString("InvalidKeyText");
                this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                Mouse.OverrideCursor = null;
                return;
            }
            serial = correctedSerial;

            // Set when a caught error has already put a specific message on screen, so the generic
            // invalid-key text further down does not overwrite it.
            bool messageShown = false;

            // Both conditions must hold for the version 4 path; if the model is version 4 but the
            // instance is null, the older RegSys path runs instead.
            if (this._eREGSYSMODEL == EMREGSYSMODEL.EMRegSysModelVersion4 && RegSys4.Instance != null)
            {
                string result = string.Empty;
                bool registered = false;

                try
                {
                    // A non-empty `_sExpired` selects pre-registration, which needs an email
                    // address. Otherwise the serial is registered on its own.
                    if (!string.IsNullOrEmpty(this._sExpired))
                    {
                        string email = this.txtEmailForExistingSerialText.Text;
                        if (string.IsNullOrEmpty(email) || !Regex.IsMatch(email, @"^[\w\.\-]+@[\w\-]+(\.[\w\-]+)+$", RegexOptions.IgnoreCase))
                        {
                            Mouse.OverrideCursor = null;
                            // The message dialog is owned by the `wih` handle when that exists,
                            // and otherwise by the window that contains this dialog.
                            if (this.wih != null)
                            {
                                new EMMessageDialog(this.wih.Handle, TranslationManager.Instance.GetString("InvalidEmailAddress"), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).ShowDialog();
                            }
                            else
                            {
                                new EMMessageDialog(System.Windows.Window.GetWindow(this), TranslationManager.Instance.GetString("InvalidEmailAddress"), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).ShowDialog();
                            }
                            return;
                        }

                        // The serial and address are stored only when pre-registration returns a
                        // non-empty result that is not the literal text "null". Whitespace is
                        // removed from the address before storing.
                        result = RegSys4.Instance.PreRegisterSerial(serial, email);
                        if (result != null && result.Length > 0 && !result.Equals("null"))
                        {
                            this.StoreSerialAndEmail(serial, Regex.Replace(email, @"\s", ""));
                        }
                    }
                    else
                    {
                        result = RegSys4.Instance.RegisterSerial(serial);
                    }

                    // Both register calls use the same success test, so an empty result or the
                    // word "null" leaves `registered` false.
                    if (result != null && result.Length > 0 && !result.Equals("null"))
                    {
                        registered = true;
                    }
                }
                catch (RegSys4Exception r)
                {
                    // An already-existing licence still stores the serial with the email box's
                    // text, with its whitespace removed. This happens even when the plain
                    // `RegisterSerial` branch threw.
                    if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS)
                    {
                        this.StoreSerialAndEmail(serial, Regex.Replace(this.txtEmailForExistingSerialText.Text, @"\s", ""));
                    }
                    // The key boxes and the paste button are unlocked again after any
                    // `RegSys4Exception`, whatever its code.
                    this.btnCopyFromClipboard.IsEnabled = true;
                    this.txtKey1.IsReadOnly = false;
                    this.txtKey2.IsReadOnly = false;
                    this.txtKey3.IsReadOnly = false;
                    this.txtKey4.IsReadOnly = false;
                    this.txtKey5.IsReadOnly = false;

                    if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS)
                    {
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("AlreadyInstalled");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = TranslationManager.Instance.GetString("CloseRegister");
                        messageShown = true;
                        // An existing licence counts as registered. When the register call itself
                        // threw, `result` keeps its empty initial value, so the state check below
                        // is skipped and the AlreadyInstalled message stays on screen.
                        registered = true;
                    }
                    else if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                    {
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("OfflineInternetConnection");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        // Error codes not matched by these three branches leave `messageShown` and
                        // `registered` false, so the generic invalid-key text is shown below.
                        messageShown = true;
                    }
                    else if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.MAX_REGISTRATIONS_EXCEEDED)
                    {
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("MaxRegistrationExceed");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        messageShown = true;
                    }
                }

                Mouse.OverrideCursor = null;

                if (registered)
                {
                    if (result != null && result.Length > 0)
                    {
                        // The state is read only after a successful call. FULL or SUBSCRIPTION
                        // shows the full-key text and PURE_FEATURE shows the plugin text. Any
                        // other state except UNLICENSED shows the demo text, and UNLICENSED leaves
                        // the display unchanged.
                        RegSys4.ApplicationState state = RegSys4.Instance.GetApplicationState();
                        if (state == RegSys4.ApplicationState.FULL || state == RegSys4.ApplicationState.SUBSCRIPTION)
                        {
                            this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                            this.txtKeyInfo.Text = TranslationManager.Instance.GetString("FullKeyStoredSuccessful");
                            this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                            this.btnCloseLicenseText.Text = TranslationManager.Instance.GetString("CloseRegister");
                        }
                        else if (state == RegSys4.ApplicationState.PURE_FEATURE)
                        {
                            this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                            this.txtKeyInfo.Text = TranslationManager.Instance.GetString("PluginModeText");
                            this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                            this.btnCloseLicenseText.Text = TranslationManager.Instance.GetString("CloseRegister");
                        }
                        else if (state != RegSys4.ApplicationState.UNLICENSED)
                        {
                            this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                            this.txtKeyInfo.Text = TranslationManager.Instance.GetString("DemoKeyStoredSuccessful");
                            this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                            this.btnCloseLicenseText.Text = TranslationManager.Instance.GetString("CloseRegister");
                        }
                    }
                }
                else if (!messageShown)
                {
                    // Reached when registration failed and no catch branch set its own message.
                    this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                    this.txtKeyInfo.Text = TranslationManager.Instance.GetString("InvalidKeyText");
                    this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                // The older system returns a key type. Only DEMOKEY and FULLKEY write the serial
                // to the "SerialNumber" registry value; PLUGINKEY reports success without storing
                // it. Key types with no case leave the display unchanged.
                switch (RegSys.Instance.registerSerial(serial))
                {
                    case RegSys.KeyType.PLUGINKEY:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("PluginModeText");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = TranslationManager.Instance.GetString("CloseRegister");
                        break;
                    case RegSys.KeyType.DEMOKEY:
                        // A null first argument is passed to `SetRegistryString` along with the
                        // value name and serial.
                        AppHelper.Instance.SetRegistryString(null, "SerialNumber", serial);
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("DemoKeyStoredSuccessful");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = TranslationManager.Instance.GetString("CloseRegister");
                        break;
                    case RegSys.KeyType.FULLKEY:
                        AppHelper.Instance.SetRegistryString(null, "SerialNumber", serial);
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("FullKeyStoredSuccessful");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = TranslationManager.Instance.GetString("CloseRegister");
                        break;
                    // Offline and already-demo results reuse the warning icon and do not relabel
                    // the close button, since nothing was registered.
                    case RegSys.KeyType.UNKOWN_BECAUSE_OFFLINE:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("OfflineInternetConnection");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case RegSys.KeyType.ALREADYDEMO:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("AlreadyDemoText");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case RegSys.KeyType.INVALID:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/PhotoMizer3;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = TranslationManager.Instance.GetString("InvalidKeyText");
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        break;
                }
            }

            // Runs after both registration paths, including failures, so the dialog is redrawn
            // from the state the calls just left behind.
            this.RefreshRegistrationDialog();
        }

        /// <summary>
        /// Click event for closing the license view
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void CloseLicense(object sender, RoutedEventArgs e)
        {
            // Collapsing the licence panel and re-enabling `borderStart` returns the user to the
            // start view. `btnMessage` is made visible again at the same time.
            this.borderLicense.Visibility = System.Windows.Visibility.Collapsed;
            this.borderStart.IsEnabled = true;
            this.btnMessage.Visibility = System.Windows.Visibility.Visible;
        }

        #endregion Methods
    }

    #endregion EMRegistrationDialog


}
