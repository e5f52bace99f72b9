namespace Ralbevel.ApplicationAssembly
{
    using ApplicationUtils;
    using EMApplicationAssembly;
    using System;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Markup;
    using RegSys4 = Ralbevel.Registration.RegSys4.RegSys4;

    public partial class EMRegistrationDialog : System.Windows.Window, IComponentConnector
    {
        private void UpdateRegistrationButtons()
        {
            this.btnEnterLicenseKey.Visibility = Visibility.Visible;
            this.btnStartDemoVersion.Visibility = Visibility.Collapsed;
            this.btnGetDemoLicense.Visibility = Visibility.Collapsed;
            this.btnBuyFullVersion.Visibility = Visibility.Collapsed;
            this.btnGetFreeLicense.Visibility = Visibility.Collapsed;
            this.btnStartFullVersion.Visibility = Visibility.Collapsed;
            this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL = AppHelper.Instance.GetRegistryString(string.Empty, "RegistrationFullTypeVital", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            this.BLFJGNCHNBJEGCBHNIFFOLJLHGCOCIALFHPN = AppHelper.Instance.GetRegistryString(string.Empty, "activated", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            this.HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB = AppHelper.Instance.GetRegistryString(string.Empty, "inactive", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            if ((this.LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD == EMREGSYSMODEL.EMRegSysModelVersion4) && (ki() != null))
            {
                if ((lb(ki()) == default(RegSys4.ApplicationState)) || (lb(ki()) == RegSys4.ApplicationState.PREACTIVATED))
                {
                    this.OEBGLPDOINMEJLJFIJAEJIEBOGPIDDAAFMAK = AppHelper.Instance.GetRegistryString(string.Empty, "expired", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
                }
                this.CNIIDODMMFCDHMKCAINJNKBKKHOOKDONIAPO = AppHelper.Instance.GetRegistryString(string.Empty, "LicenseDefault", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
                this.LOOKPKCDHOCHNEJBINNAKLCFNEJOMJLIPEIF = AppHelper.Instance.GetRegistryString(string.Empty, "RegistrationDemoTypeVital", null, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.CurrentUser);
            }
            if (this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL != null)
            {
                this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG = RegistrationType.e_FREE_VERSION;
            }
            if (this.LOOKPKCDHOCHNEJBINNAKLCFNEJOMJLIPEIF != null)
            {
                this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG = RegistrationType.e_FULL_WITHOUT_DEMO;
            }
            if (this.BLFJGNCHNBJEGCBHNIFFOLJLHGCOCIALFHPN != null)
            {
                this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG = RegistrationType.e_FULL_WITH_DEMO;
            }
            if ((this.HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB != null) && (this.HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB.Length > 0) && (this.CNIIDODMMFCDHMKCAINJNKBKKHOOKDONIAPO != null))
            {
                if (this.CNIIDODMMFCDHMKCAINJNKBKKHOOKDONIAPO.Equals("ReadyToPrep"))
                {
                    this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG = RegistrationType.e_FULL_WITH_DEMO;
                }
                else if (this.CNIIDODMMFCDHMKCAINJNKBKKHOOKDONIAPO.Equals("ReadyToAct"))
                {
                    this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG = RegistrationType.e_FREE_VERSION;
                }
                else if (this.CNIIDODMMFCDHMKCAINJNKBKKHOOKDONIAPO.Equals("Preactivated"))
                {
                    this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG = RegistrationType.e_FULL_WITHOUT_DEMO;
                }
            }
            if (this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG == RegistrationType.e_FREE_VERSION)
            {
                this.btnGetFreeLicense.Visibility = Visibility.Visible;
            }
            else if (this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG == RegistrationType.e_FULL_WITHOUT_DEMO)
            {
                this.btnBuyFullVersion.Visibility = Visibility.Visible;
            }
            else if (this.NKNIBGBONOMNBJNBKGLPMCNPDOMBEAONHIIG == RegistrationType.e_FULL_WITH_DEMO)
            {
                this.btnGetDemoLicense.Visibility = Visibility.Visible;
                this.btnBuyFullVersion.Visibility = Visibility.Visible;
            }
        }

        private void OnEnterLicenseKeyClick(object c, RoutedEventArgs e)
        {
            this.borderStart.IsEnabled = false;
            this.borderLicense.Visibility = Visibility.Visible;
            this.btnMessage.Visibility = Visibility.Collapsed;
        }

        private void OnRequestLicenseClick(object c, RoutedEventArgs e)
        {
            if ((this.LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD == EMREGSYSMODEL.EMRegSysModelVersion4) && (ki() != null) && (this.HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB != null) && lc(this.HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB))
            {
                if (!this.PKICDMIMGNDKAOOOHPEPIANEGCGFMGJBOFPA() && (lb(ki()) == default(RegSys4.ApplicationState)))
                {
                    if (this.ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH != null)
                    {
                        new EMMessageDialog(this.ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH.Handle, Application.Current.FindResource("RegistrationNotAvailableMessage").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                    }
                    else
                    {
                        new EMMessageDialog(this.Owner, Application.Current.FindResource("RegistrationNotAvailableMessage").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error).ShowDialog();
                    }
                    return;
                }

                EMRegistrationEmailDialog dialog;
                string text1 = (string) Application.Current.TryFindResource("RegistrationEmailRequestText");
                if ((this.LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD == EMREGSYSMODEL.EMRegSysModelVersion4) && (lb(ki()) == default(RegSys4.ApplicationState)))
                {
                    text1 = (string) Application.Current.TryFindResource("RegistrationEmailActivationText");
                }
                text1 = mp(kk(), text1).ToString();
                if (this.ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH != null)
                {
                    dialog = new EMRegistrationEmailDialog(this.ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH.Owner, this.LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD, text1, false);
                }
                else
                {
                    dialog = new EMRegistrationEmailDialog(this.Owner, this.LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD, text1, false);
                }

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
                this.OnEnterLicenseKeyClick(this.btnEnterLicenseKey, null);
                this.RegisterHeaderText.Text = Application.Current.FindResource("RegisterHeaderTextLicenseKey").ToString();
                this.btnCopyFromClipboard.IsEnabled = false;
                this.txtKey1.IsReadOnly = true;
                this.txtKey2.IsReadOnly = true;
                this.txtKey3.IsReadOnly = true;
                this.txtKey4.IsReadOnly = true;
                this.txtKey5.IsReadOnly = true;
            }
            else if (lc(this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL))
            {
                lf(this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL);
            }
            else if (lg(this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL) && lh(this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL))
            {
                lf(this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL);
            }
            else
            {
                mm(string.Concat("Registration target could not be opened: ", this.LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
            }
        }
    }
}
