using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;

using Ralbevel.Registration.RegSys;
using Ralbevel.Registration.RegSys4;

using Ralbevel.ApplicationUtils;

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
            Mouse.OverrideCursor = Cursors.Wait;

            string serial;
            serial = this.txtKey1.Text + "-" + this.txtKey2.Text + "-" + this.txtKey3.Text + "-" + this.txtKey4.Text + "-" + this.txtKey5.Text;

            // extract the key in its expected format
            string correctedSerial = Regex.Match(serial, @".....-.....-.....-.....-.....", RegexOptions.IgnoreCase).Value.ToUpper();
            if (string.IsNullOrEmpty(correctedSerial))
            {
                this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.InvalidKeyText);
                this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                Mouse.OverrideCursor = null;
                return;
            }
            serial = correctedSerial;

            bool messageShown = false;

            if (this.LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD == EMREGSYSMODEL.EMRegSysModelVersion4 && RegSys4.Instance != null)
            {
                string result = string.Empty;
                bool registered = false;

                try
                {
                    if (!string.IsNullOrEmpty(this.OEBGLPDOINMEJLJFIJAEJIEBOGPIDDAAFMAK))
                    {
                        string email = this.txtEmailForExistingSerialText.Text;
                        if (string.IsNullOrEmpty(email) || !Regex.IsMatch(email, @"^[\w\.\-]+@[\w\-]+(\.[\w\-]+)+$", RegexOptions.IgnoreCase))
                        {
                            Mouse.OverrideCursor = null;
                            if (this.ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH != null)
                            {
                                new EMMessageDialog(this.ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH.Handle, AppHelper.Instance.LoadStringResource(LocalDataID.InvalidEmailAddress).ToString(), SyreFenAssembly.EMMessageDialogButtons.ButtonOk, SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                            }
                            else
                            {
                                new EMMessageDialog(System.Windows.Window.GetWindow(this), AppHelper.Instance.LoadStringResource(LocalDataID.InvalidEmailAddress).ToString(), SyreFenAssembly.EMMessageDialogButtons.ButtonOk, SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                            }
                            return;
                        }

                        result = RegSys4.Instance.Register(serial, email);
                        if (result != null && result.Length > 0 && !result.Equals("null"))
                        {
                            this.StoreSerialAndEmail(serial, Regex.Replace(email, @"\s", ""));
                        }
                    }
                    else
                    {
                        result = RegSys4.Instance.Register(serial);
                    }

                    if (result != null && result.Length > 0 && !result.Equals("null"))
                    {
                        registered = true;
                    }
                }
                catch (RegSys4Exception r)
                {
                    if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS)
                    {
                        this.StoreSerialAndEmail(serial, Regex.Replace(this.txtEmailForExistingSerialText.Text, @"\s", ""));
                    }
                    this.btnCopyFromClipboard.IsEnabled = true;
                    this.txtKey1.IsReadOnly = false;
                    this.txtKey2.IsReadOnly = false;
                    this.txtKey3.IsReadOnly = false;
                    this.txtKey4.IsReadOnly = false;
                    this.txtKey5.IsReadOnly = false;

                    if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS)
                    {
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.AlreadyInstalled);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = AppHelper.Instance.LoadStringResource(LocalDataID.CloseRegister).ToString();
                        messageShown = true;
                        registered = true;
                    }
                    else if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                    {
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.OfflineInternetConnection);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        messageShown = true;
                    }
                    else if (r.Error == RegSys4Exception.REGSYS4_ERRORCODES.MAX_REGISTRATIONS_EXCEEDED)
                    {
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.MaxRegistrationExceed);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        messageShown = true;
                    }
                }

                Mouse.OverrideCursor = null;

                if (registered)
                {
                    if (result != null && result.Length > 0)
                    {
                        RegSys4.ApplicationState state = RegSys4.Instance.GetApplicationState();
                        if (state == RegSys4.ApplicationState.FULL || state == RegSys4.ApplicationState.SUBSCRIPTION)
                        {
                            this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                            this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.FullKeyStoredSuccessful);
                            this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                            this.btnCloseLicenseText.Text = AppHelper.Instance.LoadStringResource(LocalDataID.CloseRegister).ToString();
                        }
                        else if (state == RegSys4.ApplicationState.PURE_FEATURE)
                        {
                            this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                            this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.PluginModeText);
                            this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                            this.btnCloseLicenseText.Text = AppHelper.Instance.LoadStringResource(LocalDataID.CloseRegister).ToString();
                        }
                        else if (state != RegSys4.ApplicationState.UNLICENSED)
                        {
                            this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                            this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.DemoKeyStoredSuccessful);
                            this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                            this.btnCloseLicenseText.Text = AppHelper.Instance.LoadStringResource(LocalDataID.CloseRegister).ToString();
                        }
                    }
                }
                else if (!messageShown)
                {
                    this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                    this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.InvalidKeyText);
                    this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                switch (RegSys.Instance.GetKeyType(serial))
                {
                    case RegSys.KeyType.PLUGINKEY:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.PluginModeText);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = AppHelper.Instance.LoadStringResource(LocalDataID.CloseRegister).ToString();
                        break;
                    case RegSys.KeyType.DEMOKEY:
                        AppHelper.Instance.WriteConfig(null, Misc.ConfigContainer.AnswerIstance.token, serial);
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.DemoKeyStoredSuccessful);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = AppHelper.Instance.LoadStringResource(LocalDataID.CloseRegister).ToString();
                        break;
                    case RegSys.KeyType.FULLKEY:
                        AppHelper.Instance.WriteConfig(null, Misc.ConfigContainer.AnswerIstance.token, serial);
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/lictrue_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.FullKeyStoredSuccessful);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        this.btnCloseLicenseText.Text = AppHelper.Instance.LoadStringResource(LocalDataID.CloseRegister).ToString();
                        break;
                    case RegSys.KeyType.UNKOWN_BECAUSE_OFFLINE:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.OfflineInternetConnection);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case RegSys.KeyType.ALREADYDEMO:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.AlreadyDemoText);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case RegSys.KeyType.INVALID:
                        this.imgKeyInfo.Source = new BitmapImage(new Uri(@"/ApplicationAssembly;component/Dialog/Resources/licfalseyellow_24x24.png", UriKind.Relative));
                        this.txtKeyInfo.Text = AppHelper.Instance.LoadStringResource(LocalDataID.InvalidKeyText);
                        this.dockKeyInfo.Visibility = System.Windows.Visibility.Visible;
                        break;
                }
            }

            this.RefreshRegistrationDialog();
        }

        /// <summary>
        /// Click event for closing the license view
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private void CloseLicense(object sender, RoutedEventArgs e)
        {
            this.borderLicense.Visibility = System.Windows.Visibility.Collapsed;
            this.borderStart.IsEnabled = true;
            this.btnMessage.Visibility = System.Windows.Visibility.Visible;
        }

        #endregion Methods
    }

    #endregion EMRegistrationDialog


}
