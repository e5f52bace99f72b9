/*
 * Shows the product's About window. The constructor fills its text blocks: the product title, a
 * version string, the installed version of a parser assembly, a license-type label and an expiry
 * date. The license details come from RegSys4 or the older RegSys, depending on the registration
 * model passed in. The EULA and privacy buttons stay visible only when the registry holds a value
 * for them; their click handlers read the same values again and open them through the shell. The
 * remaining handlers drag, minimize and close the window.
 */
#pragma warning disable 1591

namespace Ralbevel.ApplicationAssembly {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Xml;
    using Microsoft.Win32;
    using Ralbevel.ApplicationUtils;
    using Ralbevel.Localization;
    using Ralbevel.Registration.RegSys;
    using Ralbevel.Registration.RegSys4;
    
    public partial class EMAboutDialog : Window {
        /// <summary>
        /// Registration model chosen by the caller; the constructor uses it to pick RegSys4 or
        /// RegSys and to decide whether the date panel is shown.
        /// </summary>
        EMREGSYSMODEL emRegSysModel;

        private System.Windows.Interop.WindowInteropHelper helper;

        /// <summary>
        /// Built from the enum passed to the constructor; its Assemblyname is looked up in the GAC
        /// to show the parser version.
        /// </summary>
        private VideoSitesVersion hdx4VideoSitesVersion;

        public EMAboutDialog(Window owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel, HDX4VIDEOSITESVERSION eHDX4VideoSitesVersion) {
            // Must run first so the named text blocks and panels exist before the lines below
            // assign to them.
            InitializeComponent();
            this.Owner = owner;
            this.emRegSysModel = emRegSysModel;

            txtHeaderProduct.Text = AppHelper.Instance.ProductTitle;
            txtAboutProduct.Text = AppHelper.Instance.ProductTitle;

            this.hdx4VideoSitesVersion = new VideoSitesVersion(eHDX4VideoSitesVersion);
            
            // show version number
            string serialnumber = null;
            string serialFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SerialNumber.xml");
            try {
                XmlDocument xd = new XmlDocument();
                // A null resolver stops the loader from fetching external resources such as DTDs
                // referenced by the file.
                xd.XmlResolver = null;
                xd.Load(serialFile);
                // A missing file, malformed XML or absent node throws (a missing node yields null,
                // so .Value throws), and the catch leaves serialnumber null so the fallbacks below
                // run.
                serialnumber = ((XmlNode)xd.DocumentElement.SelectSingleNode("/root/SerialNumber")).Value;
            }
            catch {
                serialnumber = null;
            }
            // Null and empty both fall through; the hives are passed in the order LocalMachine,
            // then CurrentUser.
            if (string.IsNullOrEmpty(serialnumber)) {
                // from registry
                serialnumber = AppHelper.Instance.GetRegistryString("", "EMBSerialNumber", null, new[] { Registry.LocalMachine, Registry.CurrentUser });
            }
            if (string.IsNullOrEmpty(serialnumber)) {
                serialnumber = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
            txtProductVersion.Text = serialnumber;

            // show version number of the player
            try {
                // On failure the error is only traced, so the text block keeps whatever the XAML
                // gave it.
                this.txtPortalParserVersion.Text = AppHelper.GetGACVersion(this.hdx4VideoSitesVersion.Assemblyname).ToString();
            } catch (Exception ex) {
                Trace.WriteLine(String.Format("Exkaption: {0}", ex.Message), "Ralbevel.ApplicationAssembly.EMAboutDialog");
            }

            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4) {
                // Expired states get the same label as their active counterparts; any state
                // without a case leaves txtLICENSEType unchanged.
                switch (RegSys4.Instance.AppState) {
                    case RegSys4.ApplicationState.UNREGISTERED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString("Text_UNREGISTERED");
                        break;
                    case RegSys4.ApplicationState.FREE_DEMO:
                    case RegSys4.ApplicationState.FREE_DEMO_EXPIRED:
                    case RegSys4.ApplicationState.REGISTERED_DEMO:
                    case RegSys4.ApplicationState.REGISTERED_DEMO_EXPIRED:
                    case RegSys4.ApplicationState.FREE_TRIAL:
                    case RegSys4.ApplicationState.FREE_TRIAL_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString("Text_FREEDEMO");
                        break;
                    case RegSys4.ApplicationState.FULL:
                    case RegSys4.ApplicationState.FULL_EXPIRED:
                    case RegSys4.ApplicationState.PRESS:
                    case RegSys4.ApplicationState.PRESS_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString("Text_FULL");
                        break;
                    case RegSys4.ApplicationState.SUBSCRIPTION:
                    case RegSys4.ApplicationState.SUBSCRIPTION_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString("Text_SUBSCRIPTION");
                        break;
                }
            } else {
                // The older model has fewer states; only FULL maps to the full-license label.
                switch (RegSys.Instance.RegState) {
                    case RegSys.RegStates.UNREGISTERED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString("Text_UNREGISTERED");
                        break;
                    case RegSys.RegStates.FREEDEMO:
                    case RegSys.RegStates.FREEDEMO_EXPIRED:
                    case RegSys.RegStates.REGISTEREDDEMO:
                    case RegSys.RegStates.REGISTEREDDEMO_EXPIRED:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString("Text_FREEDEMO");
                        break;
                    case RegSys.RegStates.FULL:
                        txtLICENSEType.Text = TranslationManager.Instance.GetString("Text_FULL");
                        break;
                }
            }
            
            this.txtAboutCopyright.Text = AppHelper.Instance.ProductCopyright;
            this.txtAboutCompany.Text = AppHelper.Instance.ProductTrademark;

            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4) {
                try {
                    // The returned value is discarded. A failure shows a non-modal error dialog,
                    // and construction still goes on to read the end date.
                    RegSys4.Instance.GetLicenseInfoXML();
                } catch (Ralbevel.Registration.RegSys4.RegSys4Exception) {
                    new EMMessageDialog(this, TranslationManager.Instance.Translate("ERROR_LICENESEINFO_EMED").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).Show();
                }
                DateTime? licenseEndDate = RegSys4.Instance.GetLicenseEndDate();
                // No end date means an unlimited license, so the label reads unlimited and the
                // date panel is hidden.
                if (licenseEndDate.HasValue) {
                    txtKeyExpireDate.Text = licenseEndDate.Value.ToShortDateString();
                } else {
                    txtKeyExpireDate.Text = TranslationManager.Instance.GetString("Text_UNLIMITED");
                    this.panelDate.Visibility = Visibility.Collapsed;
                }
            } else if (RegSys.Instance.RegState == RegSys.RegStates.FULL) {
                // The expiry is today plus the remaining update days, so 30 remaining days shows
                // the date 30 days from now; the panel appears only for the serial-with-duration
                // model.
                this.txtKeyExpireDate.Text = DateTime.Now.AddDays(RegSys.Instance.RemainingUpdateDays).ToShortDateString();
                if (this.emRegSysModel == EMREGSYSMODEL.EMRegSysModelSerialWithDuration) {
                    this.panelDate.Visibility = Visibility.Visible;
                } else {
                    this.panelDate.Visibility = Visibility.Collapsed;
                }
            } else {
                // Unregistered and demo states show today plus the remaining demo days; panelDate
                // visibility is left as the XAML set it.
                this.txtKeyExpireDate.Text = DateTime.Now.AddDays(RegSys.Instance.RemainingDemoDays).ToShortDateString();
            }
            
            //EULA
            if (string.IsNullOrEmpty(AppHelper.Instance.GetRegistryString("", "EMBEula", null, new[] { Registry.LocalMachine, Registry.CurrentUser })))
            {
                // The button is shown only if a EULA value exists, which btnEula_Click then opens.
                this.btnEula.Visibility = Visibility.Collapsed;
            }
            //Privatsphäre
            if (string.IsNullOrEmpty(AppHelper.Instance.GetRegistryString("", "EMBPrivacyPolicy", null, new[] { Registry.LocalMachine, Registry.CurrentUser }))) {
                this.btnPrivacyPolicy.Visibility = Visibility.Collapsed;
            }
        }
        
        void gridHeaderMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                // DragMove throws if the left button is no longer pressed; the exception is
                // swallowed so a header click never crashes the dialog.
                this.DragMove();
            } catch(Exception) {
                
            }
        }

        void btnClose_Click(object sender, RoutedEventArgs e) {
            // Setting DialogResult closes a window opened with ShowDialog; it is set to false only
            // when no result has been set yet.
            if (!this.DialogResult.HasValue) {
                this.DialogResult = false;
            }
        }

        void btnMinimize_Click(object sender, RoutedEventArgs e) {
            // The owner is minimized as well, so the dialog and its parent go to the taskbar
            // together.
            this.WindowState = WindowState.Minimized;
            if (this.Owner != null) {
                this.Owner.WindowState = WindowState.Minimized;
            }
        }

        void txtAboutCompany_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // The trademark string is used as the shell target, so it must be a URL or path for
            // the launch to work; null or empty is ignored.
            string strCompanyPage = AppHelper.Instance.ProductTrademark;

            if (strCompanyPage != null && strCompanyPage.Length > 0) {
                Process.Start(new ProcessStartInfo(strCompanyPage) { UseShellExecute = true });
            }
        }

        void btnPrivacyPolicy_Click(object sender, RoutedEventArgs e) {
            // from registry
            string privacyFile = AppHelper.Instance.GetRegistryString("", "EMBPrivacyPolicy", null, new[] { Registry.LocalMachine, Registry.CurrentUser });

            // Only null is checked here, because the constructor already hid the button when the
            // value was empty.
            if (privacyFile != null) {
                Process.Start(new ProcessStartInfo(privacyFile) { UseShellExecute = true });
            }
        }

        void btnEula_Click(object sender, RoutedEventArgs e) {
            // from registry
            string eula = AppHelper.Instance.GetRegistryString("", "EMBEula", null, new[] { Registry.LocalMachine, Registry.CurrentUser });

            if (eula != null) {
                Process.Start(new ProcessStartInfo(eula) { UseShellExecute = true });
            }
        }

        void btnCloseAbout_Click(object sender, RoutedEventArgs e) {
            // Closes without setting DialogResult, unlike btnClose_Click.
            this.Close();
        }
    }
}
